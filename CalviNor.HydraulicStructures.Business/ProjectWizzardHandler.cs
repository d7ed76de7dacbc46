using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CalviNor.Generic.UI.Controls;
using CalviNor.HydraulicStructures.Business.Modules;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CrossSection = CalviNor.HydraulicStructures.Domain.CrossSection;
using CalviNor.LogicalTests.Domain;
using CalviNor.Models.Base;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using GeoAPI.Geometries;
using MOHID.Studio.Business;
using MOHID.Studio.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.Business
{
    /// <summary>
    /// Handler for wizzard of the hydraulic structures
    /// </summary>
    public static class ProjectWizzardHandler
    {
        /// <summary>
        /// Generates the simulation information.
        /// </summary>
        /// <param name="scope">The scope with DAL active session.</param>
        /// <param name="proj">The project to with the simulation belongs.</param>
        /// <param name="previousSimulation">The previous simulation object.</param>
        /// <param name="modelParameters">The model parameters.</param>
        /// <param name="reservoirs">List with reservoirs (valleydamedreservoir, etc.) </param>
        /// <param name="channels">List with channels </param>
        /// <param name="consumers">List with consumer (several types)</param>
        /// <param name="logicalTests">List with Logical Tests.</param>
        /// <param name="connectors">List with connectors between water structures (consumers not included).</param>
        /// <param name="cropGroups">List with Crop Groups </param>
        /// <param name="irrigationMethods">List with IrrigationMethods</param>
        /// <param name="optimization">Optimization definitions and settings</param>
        /// <param name="hidrologicalScenario">Hidrological Scenario</param>
        /// <param name="ct">Cancellation token</param>
        /// <returns>
        /// Simulation object containing data for which the simulation was done
        /// </returns>
        public static Simulation GenerateSimulationInformation(ISessionScope scope, Project proj, Simulation previousSimulation, ModuleModel modelParameters,
                                                               IList<ValleyDamedReservoir> reservoirs, IList<Channel> channels, IList<WaterConsumer> consumers,
                                                               IList<LogicalTest> logicalTests, IList<WaterObjectConnector> connectors,
                                                               IList<CropGroup> cropGroups, IList<IrrigationMethod> irrigationMethods, ModuleOptimization optimization,
                                                               SimulationScenario hidrologicalScenario, CancellationToken ct)
        {
            //make current directory from OS the project data directory
            Environment.CurrentDirectory = proj.DataDirectory;

            INumericalModel model = SolutionHandler.GetModelByName(proj.NumericalModelName);

            Simulation simulation = null;
            SubSystem subsystem = new SubSystem();
            try
            {
                if (previousSimulation == null)
                {
                    /*Create simulation for input parameters */
                    simulation = SolutionHandler.CreateSimulation_v2(scope, proj, previousSimulation);

                    // A newly created simulation may include the Optimization module. It is
                    // removed when optimization is off, so that no optimization data file is
                    // written in the module loop.
                    if (!modelParameters.UseOptimization && simulation.Modules.Any(x => x.ModuleName == "Optimization"))
                    {
                        // Single throws if more than one Optimization module is present; the Any
                        // check above only guarantees there is at least one.
                        ModuleInSimulation optimizationmodule = simulation.Modules.Single(x => x.ModuleName == "Optimization");
                        SolutionHandler.RemoveModuleFromSimulation(optimizationmodule);
                    }

                    // The project is saved, not the simulation, so the new simulation is expected
                    // to be stored together with its project.
                    scope.SaveOrUpdate(simulation.Project);
                }
                else
                {
                    simulation = previousSimulation;
                    // A simulation passed in from a previous run is attached to the current
                    // session so its lazy members can load and its changes can be tracked.
                    scope.Reconnect(simulation);
                }

                subsystem.CropGroups = cropGroups;
                subsystem.IrrigationMethods = irrigationMethods;

                /* Directory for input files*/
                String inputSimDirectory = System.IO.Path.Combine(proj.BoundaryConditionsConditionsDirectory, String.Format("Simulation_{0}", simulation.SimulationID.ToString()));
                // Any existing directory is reused as it is, so files from an earlier generation
                // of the same simulation may already be in it.
                if (!System.IO.Directory.Exists(inputSimDirectory))
                {
                    inputSimDirectory = System.IO.Directory.CreateDirectory(inputSimDirectory).FullName;
                }
                // Paths stored in the simulation data are relative to the project data directory,
                // matching the current directory set above.
                string inputSimDirectoryRel = CalviNor.Utils.FileHandler.GetRelativePathAtoB(inputSimDirectory, proj.DataDirectory);

                //Update simulation name and description
                simulation.Name = modelParameters.ScenarioName;
                simulation.Description = modelParameters.ScenarioDescription;

                TestCancelationRequest(ct);

                // Work on a copy of the reservoir list that also holds the reservoirs linked by
                // connectors, so they get the same flag and column setup as the others.
                reservoirs = new List<ValleyDamedReservoir>(reservoirs);
                foreach (WaterObjectConnector xconnector in connectors)
                {
                    if (xconnector.From is ValleyDamedReservoir && !reservoirs.Contains(xconnector.From))
                        reservoirs.Add(xconnector.From as ValleyDamedReservoir);
                    if (xconnector.To is ValleyDamedReservoir && !reservoirs.Contains(xconnector.To))
                        reservoirs.Add(xconnector.To as ValleyDamedReservoir);
                }

                // vars for sequential numering of time series columns
                int currentColReservoirNaturalInflow = 2;
                int currentColReservoirEvaporation = 2;
                int currentColReservoirEcologicalFlow = 2;

                /////////////////////////////////////////////////////////////////
                /* Loop through each reservoir - valleydam, damlake, etc... */
                /////////////////////////////////////////////////////////////////
                foreach (ValleyDamedReservoir xreservoir in reservoirs)
                {
                    ValleyDamedReservoir reservoir = xreservoir;
                    // Reconnect is called before any property is changed, so the changes are
                    // tracked by this session.
                    scope.Reconnect(reservoir);                    

                    SharedDAL mapHandler = new SharedDAL(scope);

                    ////set reservoir evap calc flag
                    reservoir.EvaporationActive = modelParameters.UseReservoirEvaporation;

                    //set Ecological Flow flag
                    reservoir.EcologicalFlowActive = modelParameters.UseEcologicalFlow;

                    //set Natural Inflow Flag for reservoir based on selected checkboxes for module inflow calculation, 
                    // the existence of series and if the series is not empty
                    if (modelParameters.UseReservoirNaturalInflow == true)
                    {
                        if (reservoir.NaturalInflowSeries != null)
                        {
                            reservoir.NaturalInflowActive = true;
                            //generate time series information
                            reservoir.NaturalInflowSeriesInfo = new TimeSeriesInformation();
                            // Columns are numbered from 2 and go up by one for each reservoir that
                            // has a natural inflow series, in list order. For example, if
                            // reservoirs A and C have series and B does not, A gets column 2 and C
                            // gets column 3. This matches the order of names and series written to
                            // the shared inflow file below, which filters on the same null check.
                            reservoir.NaturalInflowSeriesInfo.ColumnNumber = currentColReservoirNaturalInflow++; //NOTE: sequential numbering of cols
                            reservoir.NaturalInflowSeriesInfo.DefaultValue = 0;
                        }
                        else
                        {
                            reservoir.NaturalInflowActive = false;
                        }
                    }
                    else
                    {
                        reservoir.NaturalInflowActive = false;
                    }

                    //set Ecological Flow Flag for reservoir based on selected checkboxes for ecological flow calculation, 
                    // the existence of series and if the series is not empty
                    if (modelParameters.UseEcologicalFlow == true)
                    {
                        if (reservoir.EcologicalFlowSeries != null)
                        {
                            reservoir.EcologicalFlowActive = true;
                            //generate time series information
                            reservoir.EcologicalFlowSeriesInfo = new TimeSeriesInformation();
                            // Same numbering scheme as natural inflow, with its own counter,
                            // because ecological flow goes to a separate file whose columns also
                            // start at 2.
                            reservoir.EcologicalFlowSeriesInfo.ColumnNumber = currentColReservoirEcologicalFlow++; //NOTE: sequential numbering of cols
                            reservoir.EcologicalFlowSeriesInfo.DefaultValue = 0;
                        }
                        else
                        {
                            reservoir.EcologicalFlowActive = false;
                        }
                    }

                    //set Evaporation Flag for reservoir based on selected checkboxes for evaporation calculation, 
                    // the existence of series and if the series is not empty
                    if (modelParameters.UseReservoirEvaporation == true)
                    {
                        if (reservoir.EvaporationSeries != null)
                        {
                            reservoir.EvaporationActive = true;
                            //generate time series information
                            reservoir.EvaporationSeriesInfo = new TimeSeriesInformation();
                            // Own counter for the evaporation file. Its column order must match
                            // the filtered order used when writing ReservoirsEvaporation below.
                            reservoir.EvaporationSeriesInfo.ColumnNumber = currentColReservoirEvaporation++; //NOTE: sequential numbering of cols
                            reservoir.EvaporationSeriesInfo.DefaultValue = 0;
                            reservoir.EvaporationUnits = "m/s";
                        }
                        else
                        {
                            reservoir.EvaporationActive = false;
                        }
                    }
                    else
                    {
                        reservoir.EvaporationActive = false;
                    }
                    

                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(reservoir, subsystem);

                    TestCancelationRequest(ct);
                }

                // generate time series files for ecological flow, evap and precip parameters and make sure to set the relative path 
                // with proper filename for simulation.
                // write them in the boundaryConditions subfolder for the simulation 
                string tsFilenameRel;
                // For Natural Inflow
                if (modelParameters.UseReservoirNaturalInflow == true)
                {
                    // Create List of Streams inflow
                    var namesRINF = reservoirs.Where(x => x.NaturalInflowSeries != null).Select(x => x.Name).ToList();
                    // Names and series are both filtered by the same null test over the same list,
                    // so the nth name lines up with the nth series and with the column numbers
                    // assigned in the reservoir loop.
                    var seriesRINF = reservoirs.Where(x => x.NaturalInflowSeries != null).Select(x => x.NaturalInflowSeries).ToList();
                    tsFilenameRel = System.IO.Path.Combine(inputSimDirectoryRel, "ReservoirsInflow_" + hidrologicalScenario.Name + ".srm");

                    // One monthly cyclic file holds every reservoir's inflow. The path is relative
                    // to the project data directory, which is the process current directory set at
                    // the top.
                    MOHIDTimeSeriesReader.WriteTimeSeriesCyclicMonth("ReservoirsInflow_" + hidrologicalScenario.Name, (IPoint)null, "", namesRINF, seriesRINF, tsFilenameRel);
                    foreach (ValleyDamedReservoir xreservoir in reservoirs)
                    {
                        ValleyDamedReservoir reservoir = xreservoir;
                        // Only reservoirs marked active in the loop above have a SeriesInfo
                        // object, so the flag check prevents touching a null SeriesInfo.
                        if(reservoir.NaturalInflowActive) reservoir.NaturalInflowSeriesInfo.TimeSeriesFilePath = tsFilenameRel;
                    }
                }

                // For Ecological Flow
                if (modelParameters.UseEcologicalFlow == true)
                {
                    // Create List of reservoirs with ecological flow data
                    var namesEF = reservoirs.Where(x => x.EcologicalFlowSeries != null).Select(x => x.Name).ToList();
                    var seriesEF = reservoirs.Where(x => x.EcologicalFlowSeries != null).Select(x => x.EcologicalFlowSeries).ToList();
                    tsFilenameRel = System.IO.Path.Combine(inputSimDirectoryRel, "ReservoirsEcologicalFlow.srm");

                    // Unlike the inflow, evaporation and precipitation files, this file name does
                    // not include the hydrological scenario name.
                    MOHIDTimeSeriesReader.WriteTimeSeriesCyclicMonth("ReservoirsEcologicalFlow", (IPoint)null, "", namesEF, seriesEF, tsFilenameRel);
                    foreach (ValleyDamedReservoir xreservoir in reservoirs)
                    {
                        ValleyDamedReservoir reservoir = xreservoir;
                        if (reservoir.EcologicalFlowActive) reservoir.EcologicalFlowSeriesInfo.TimeSeriesFilePath = tsFilenameRel;
                    }
                }

                // Evaporation
                if (modelParameters.UseReservoirEvaporation == true)
                {
                    // Create List of reservoirs with evaporation data
                    var namesEV = reservoirs.Where(x => x.EvaporationSeries != null).Select(x => x.Name).ToList();
                    var seriesEV = reservoirs.Where(x => x.EvaporationSeries != null).Select(x => x.EvaporationSeries).ToList();
                    tsFilenameRel = System.IO.Path.Combine(inputSimDirectoryRel, "ReservoirsEvaporation_" + hidrologicalScenario.Name + ".srm");                    
                    MOHIDTimeSeriesReader.WriteTimeSeriesCyclicMonth("ReservoirsEvaporation_" + hidrologicalScenario.Name, (IPoint)null, "", namesEV, seriesEV, tsFilenameRel);
                    foreach (ValleyDamedReservoir xreservoir in reservoirs)
                    {
                        ValleyDamedReservoir reservoir = xreservoir;
                        if (reservoir.EvaporationActive) reservoir.EvaporationSeriesInfo.TimeSeriesFilePath = tsFilenameRel;
                    }
                }

                // Precipitation
                if (modelParameters.UseReservoirPrecipitation == true)
                {
                    // Create List of reservoirs with precipitation data
                    var namesPRC = reservoirs.Where(x => x.PrecipitationSeries != null).Select(x => x.Name).ToList();
                    var seriesPRC = reservoirs.Where(x => x.PrecipitationSeries != null).Select(x => x.PrecipitationSeries).ToList();
                    tsFilenameRel = System.IO.Path.Combine(inputSimDirectoryRel, "ReservoirsPrecipitation_" + hidrologicalScenario.Name + ".srm");
                    MOHIDTimeSeriesReader.WriteTimeSeriesCyclicMonth("ReservoirsPrecipitation_" + hidrologicalScenario.Name, (IPoint)null, "", namesPRC, seriesPRC, tsFilenameRel);
                    foreach (ValleyDamedReservoir xreservoir in reservoirs)
                    {
                        ValleyDamedReservoir reservoir = xreservoir;
                        // PrecipitationActive is not set in this method, so which reservoirs get
                        // this path depends on the value already stored on each reservoir.
                        if (reservoir.PrecipitationActive) reservoir.PrecipitationSeriesInfo.TimeSeriesFilePath = tsFilenameRel;
                    }
                }

                /////////////////////////////////////////////////////////////////
                /* Loop through each channel and configuer output direcory*/
                /////////////////////////////////////////////////////////////////
                foreach (Channel xchannel in channels)
                {
                    //update flags based on channel type and global flags of UI
                    if (modelParameters.UseChannelEvaporation && (xchannel.ChannelType == Channel.ChannelTypes.Irrigation || xchannel.ChannelType == Channel.ChannelTypes.ControlPoint))
                        xchannel.CalculateEvaporation = true;
                    else
                        xchannel.CalculateEvaporation = false;

                    // Evaporation and precipitation are only calculated for Irrigation and
                    // ControlPoint channels, and only when the global option is on. Every other
                    // channel has the flag cleared.
                    if (modelParameters.UseChannelPrecipitation && (xchannel.ChannelType == Channel.ChannelTypes.Irrigation || xchannel.ChannelType == Channel.ChannelTypes.ControlPoint))
                        xchannel.CalculatePrecipitation = true;
                    else
                        xchannel.CalculatePrecipitation = false;

                    /* Directory for input files*/
                    String digitalTerrainSimDirectory = System.IO.Path.Combine(proj.DigitalTerrainDirectory, String.Format("Simulation_{0}", simulation.SimulationID.ToString()));
                    if (!System.IO.Directory.Exists(digitalTerrainSimDirectory))
                    {
                        digitalTerrainSimDirectory = System.IO.Directory.CreateDirectory(digitalTerrainSimDirectory).FullName;
                    }
                    string digitalTerrainSimDirectoryRel = CalviNor.Utils.FileHandler.GetRelativePathAtoB(digitalTerrainSimDirectory, proj.DataDirectory);

                    // set the channel line config file name
                    foreach (var crossSection in xchannel.Reaches)
                    {
                        //set reach evap calc flag
                        crossSection.EvaporationActive = modelParameters.UseChannelEvaporation;
                        crossSection.EvaporationUnits = "m/s";

                        //set reach precipitation calc flag
                        crossSection.PrecipitationActive = modelParameters.UseChannelPrecipitation;
                        crossSection.PrecipitationUnits = "m/s";

                        //set initial waterdepth (to be zero all channelframes must be with same water level and if there is a low water level
                        //out of borders this is not possible, so it is defined to be a percentage of the reach max water level that should be inside borders
                        //for all types of reaches
                        switch (crossSection.CrossSection.CrossSectionType)
                        {
                            case CrossSection.CrossSectionTypes.Circular:
                                // The initial depth is set to 80% of Geometry1, so the starting
                                // water level stays inside the section's borders while every frame
                                // starts at the same level.
                                crossSection.InitialWaterDepth = crossSection.CrossSection.Geometry1 * 0.80; //circular            
                                break;
                            case CrossSection.CrossSectionTypes.Generic:
                                crossSection.InitialWaterDepth = crossSection.CrossSection.Geometry1 * 0.80; //generic
                                break;
                            case CrossSection.CrossSectionTypes.Rectangular:
                                // For rectangular sections the full Geometry1 value is used with
                                // no reduction.
                                crossSection.InitialWaterDepth = crossSection.CrossSection.Geometry1; //rectangular   
                                break;
                            default:
                                // Any cross-section type not listed here stops the whole
                                // generation and goes to the cleanup in the catch block.
                                throw new NotImplementedException("Not supported Cross Section");
                        }
                    }

                    // The reach file name comes from the channel name, so two channels with the
                    // same name would point to the same file.
                    xchannel.ChannelReachFile = System.IO.Path.Combine(digitalTerrainSimDirectoryRel, String.Format("{0}.xml", xchannel.Name));
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(xchannel, subsystem);



                    TestCancelationRequest(ct);
                }

                /////////////////////////////////////////////////////////////////
                /* Loop through water consumers*/
                /////////////////////////////////////////////////////////////////
                foreach (WaterConsumer consumer in consumers)
                {                    
                    scope.Reconnect(consumer);
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(consumer, subsystem);

                    TestCancelationRequest(ct);
                }

                /////////////////////////////////////////////////////////////////
                /* Loop through logical Tests */
                /////////////////////////////////////////////////////////////////
                foreach (LogicalTest xlogicaltest in logicalTests)
                {
                    scope.Reconnect(xlogicaltest);                    
                    HydraulicStructuresHandler.AddConditionToSubSystem(xlogicaltest, subsystem);

                    TestCancelationRequest(ct);
                }
                
                /////////////////////////////////////////////////////////////////
                /* Loop through water objects connectors - To, From */
                /////////////////////////////////////////////////////////////////
                foreach (WaterObjectConnector connector in connectors)
                {
                    scope.Reconnect(connector);
                    
                    // The connector is added after both of its reservoir ends, which the
                    // reservoir loop has put in the subsystem.
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(connector, subsystem);

                    TestCancelationRequest(ct);
                }

                // For All Water Consumers with GenericDailyRandom ConsumptionScenario automatically generate the Consumption Scenarios
                IList<WaterConsumer> genericConsumers = consumers.Where(x => x.WaterConsumerType == WaterConsumer.WaterConsumerTypes.Generic).ToList();
                // Only Generic consumers get scenarios generated for the model's start and end
                // instants, written under the simulation input directory.
                HydraulicStructuresHandler.CreateConsumptionCenarioForGenericConsumers(scope, genericConsumers, modelParameters.StartInstant, modelParameters.EndInstant, inputSimDirectoryRel);

                // All the energy connectors have a tariff associated
                // Let's copy its name to the energy connector
                IList<WaterObjectConnector> pumpsAndTurbines = subsystem.WaterObjectConnectores.Where(x => x.ConnectorType == WaterObjectConnector.ConnectorTypes.Pump ||
                    x.ConnectorType == WaterObjectConnector.ConnectorTypes.Turbine).ToList();
                // Only connectors already in the subsystem are checked here, including those added
                // in the connector loop.
                foreach (WaterObjectConnector connector in pumpsAndTurbines)
                {
                    if(connector is IEnergy)
                    {
                        scope.Reconnect(connector);
                        // A tariff name that is already set is kept. Otherwise it is copied from
                        // the linked tariff, which must not be null at that point.
                        if (string.IsNullOrEmpty((connector as IEnergy).EnergyTariffName))
                        {
                            (connector as IEnergy).EnergyTariffName = connector.EnergyTariff.Name;
                        }
                    }
                }

                // All schedules and tariffs in the database are handed to the subsystem, not just
                // those referenced by the connectors.
                subsystem.EnergyTariffSchedules = new HydraulicStructuresDAL(scope).EnergyTariffSchedule.GetAll();

                subsystem.EnergyTariffs = new HydraulicStructuresDAL(scope).EnergyTariff.GetAll();
                /////////////////////////////////////////////////////////////////
                /* Loop throug Modules selected */
                /////////////////////////////////////////////////////////////////
                foreach (ModuleInSimulation moduleInSimulation in simulation.Modules)
                {
                    // Modules are looked up by name on the project's numerical model.
                    INumericalModule module = SolutionHandler.GetModuleByName(model, moduleInSimulation.ModuleName);

                    // The Model and Optimization modules write their own parameter objects. Every
                    // other module serialises the whole subsystem, so the subsystem must be
                    // complete before this loop runs.
                    if (module.Name == "Model")
                    {                        
                        //Write model parameters for the Model module  
                        ModuleModel.WriteModelDataFile(modelParameters, moduleInSimulation.DataFileName);
                    }
                    else if (module.Name == "Optimization")
                    {                        
                        ModuleOptimization.WriteOptimizationDataFile(optimization, moduleInSimulation.DataFileName);
                    }
                    else
                    {
                        module.WriteObjectToFile(subsystem, moduleInSimulation.DataFileName);
                    }                    

                    TestCancelationRequest(ct);
                }

                return simulation;
            }
            catch (Exception ex)
            {
                //on errors delete files or directories generated
                if (simulation != null)
                {
                    // Only the per-module data files are removed here; time-series files and the
                    // simulation directories created earlier are left on disk, and changes made
                    // through the scope are not undone by this block.
                    foreach (ModuleInSimulation moduleInSimulation in simulation.Modules)
                    {
                        if (System.IO.File.Exists(moduleInSimulation.DataFileName)) System.IO.File.Delete(moduleInSimulation.DataFileName);
                    }
                }

                // show error message            
                MessageBoxHandler.ShowErrorMessage(ex.Message, "Erro ao gerar a simulação", ex);
                // Rethrows after cleanup so the caller still sees the failure; the dialog above is
                // shown first, so the user gets the message even if the caller handles the
                // exception quietly.
                throw ex;
            }
        }

        /// <summary>
        /// Tests if a request to cancel has already been made to this treatment, and if so cancel it
        /// </summary>
        /// <param name="ct"></param>
        /// <exception cref="OperationCanceledException"></exception>
        private static void TestCancelationRequest(CancellationToken ct)
        {
            // Called between steps so a cancel request stops work at a point where the catch block
            // can delete the module files already written.
            if (ct.IsCancellationRequested)
            {
                ct.ThrowIfCancellationRequested();
            }
        }
    }
}
