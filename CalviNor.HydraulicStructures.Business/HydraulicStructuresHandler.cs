using System;
using System.Linq;
using CalviNor.Utils;
using CalviNor.LogicalTests.Domain;
using CalviNor.Utils.DAL;
using CalviNor.HydraulicStructures.Domain;


namespace CalviNor.HydraulicStructures.Business
{
    /// <summary>
    /// Serie of methods useful for hadling hydraulic structures
    /// </summary>
    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        ///  Constant for the evaporation flow connector name
        /// </summary>
        public const string EVAPORATION = "Evaporação";

        /// <summary>
        /// Constant for the Precipitation flow connector name
        /// </summary>
        public const string PRECIPITATION = "Precipitação";

        /// <summary>
        /// Constant for the Ecological Flow flow connector name
        /// </summary>
        public const string ECOLOGICALFLOW = "Caudal Ecológico";

        /// <summary>
        /// Constant for the Natural Inflow flow connector name
        /// </summary>
        public const string NATURALINFLOW = "Escoamento";

        /// <summary>
        /// Adds a water structure to a sub system
        /// </summary>
        /// <param name="waterStructure">Water Structure</param>
        /// <param name="subSystem">SubSystem</param>
        public static void AddWaterStructureToSubSystem(WaterStructure waterStructure, SubSystem subSystem)
        {
            // The structure itself is added before its parts. A channel's reaches and a group
            // irrigation unit's sub-units are added recursively, so nested groups are flattened
            // into the subsystem.
            subSystem.AddWaterStructures(waterStructure);
            if (waterStructure is Channel)
                foreach (ChannelReach channelReach in ((Channel)waterStructure).Reaches)
                {
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(channelReach, subSystem);
                }
            else if ((waterStructure is IrrigationUnit) && ((IrrigationUnit)waterStructure).IrrigationUnitType == IrrigationUnit.IrrigationUnitTypes.Group)
                foreach (IrrigationUnit irrigationUnit in ((IrrigationUnit)waterStructure).SubUnits)
                {
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(irrigationUnit, subSystem);
                }
        }

        /// <summary>
        /// Creates a connection between two water containers (reservoirs, channel reaches, demand centers) through a water connector (gate, turbine, etc.)
        /// </summary>
        /// <param name="upStreamContainer">Upstream Reservoir</param>
        /// <param name="downStreamContainer">Downstream Reservoir</param>
        /// <param name="connector">Water Object Connector</param>
        public static void CreateConnectionBetweenWaterContainer(WaterContainer upStreamContainer, WaterContainer downStreamContainer, WaterObjectConnector connector)
        {
            // Connector to/from
            connector.From = upStreamContainer;
            // The connector must be added to both the upstream outflows and the downstream
            // inflows. The order numbering and the automatic gate demand read these lists and the
            // From and To links. Calling this twice with the same connector adds it twice.
            connector.To = downStreamContainer;

            upStreamContainer.OutflowConnections.Add(connector);
            downStreamContainer.InflowConnections.Add(connector);
        }

        /// <summary>
        /// Creates OrderNumber for compution order, used when UpdateVolume=0, for this subsystem
        /// </summary>
        /// <param name="subSystem"></param>
        public static void CreateOrderNumbers(SubSystem subSystem)
        {
            // All orders are reset first so values from an earlier run cannot leak into the walk
            // below.
            foreach (WaterContainer wc in subSystem.WaterContainers)
            {
                wc.OrderNumber = 0;
            }
            // Identify Containers That have not yet been identified as end Order is a particular case
            var waterContainersNotEnd = subSystem.WaterObjectConnectores.Select(woc => woc.From).Distinct().ToList();

            // Containers that never appear as a connector's From have no outflow, so they are the
            // ends of the network and get order 1. Containers absent from every connector also
            // land here.
            var waterContainersWithOrder = subSystem.WaterContainers.Where(wc => !waterContainersNotEnd.Contains(wc)).ToList();
            var currentOrder = 1;
            foreach (WaterContainer wc in waterContainersWithOrder)
            {
                wc.OrderNumber = currentOrder;
            }

            // Walks upstream one level per pass: every From of a connector whose To holds the
            // current order gets the next order. A container reached again at a later pass is
            // overwritten with the higher number, so it ends up with the order of its longest
            // downstream path. A cycle among connectors keeps finding containers at each new
            // order, so this loop only stops when the graph has no cycle.
            while (true)
            {
                // If no container had order 1 (every container is some connector's From), this
                // finds nothing and all other containers keep order 0.
                var nextWaterContainers = subSystem.WaterObjectConnectores.Where(woc => woc.To.OrderNumber == currentOrder).Select(woc => woc.From).ToList();
                if (nextWaterContainers.Count > 0)
                {
                    currentOrder += 1;
                    foreach (WaterContainer wc in nextWaterContainers)
                    {
                        wc.OrderNumber = currentOrder;
                    }
                    continue;
                }
                else
                {
                    break;
                }

            }
        }

        /// <summary>
        /// Creates a subsystem from a datamodel with the correct modules
        /// </summary>
        /// <param name="model">The data model that contains the module list</param>
        /// <param name="subSystem">The subsystem that will be used and completed</param>
        /// <param name="moduleWaterConsumer">If necessary this module variable is returned with the desired information</param>
        /// <remarks>Used in Models</remarks>
        public static void CreateSubSystemForModel(SubSystem subSystem, Modules.ModuleModel model, out Modules.ModuleWaterConsumer moduleWaterConsumer)
        {
            // The module objects are built for their side effects on the subsystem. Only the water
            // consumer module is handed back to the caller.
            HydraulicStructures.Business.Modules.ModuleReservoir moduleReservoir = new HydraulicStructures.Business.Modules.ModuleReservoir(subSystem, model);
            HydraulicStructures.Business.Modules.ModuleChannel moduleChannel = new HydraulicStructures.Business.Modules.ModuleChannel(subSystem, model);
            HydraulicStructures.Business.Modules.ModuleFlowControlStructure moduleFlowControlStructure = new HydraulicStructures.Business.Modules.ModuleFlowControlStructure(subSystem);
            HydraulicStructures.Business.Modules.ModuleAgriculture moduleAgriculture = new HydraulicStructures.Business.Modules.ModuleAgriculture(subSystem);
            moduleWaterConsumer = new HydraulicStructures.Business.Modules.ModuleWaterConsumer(subSystem, model);
            HydraulicStructures.Business.Modules.ModuleSchedule moduleSchedule = new HydraulicStructures.Business.Modules.ModuleSchedule(subSystem, model);
            // Create default Operating Conditions
            CreateDefaultOperatingConditions(subSystem);
            // Check Consistency
            CheckSubSystemConsistency(subSystem);
        }

        /// <summary>
        /// Creates a subsystem from configuration files for the UI, currently doesn´t work with Models and Scenarios.
        /// </summary>
        /// <param name="subSystem">The subsystem that will be completed, must exist and their fields cleared</param>
        /// <param name="modelFilePathConfig">The config file containing information for the locations of the other config files for the necessary modules</param>
        public static void CreateSubSystemForUI(SubSystem subSystem, String modelFilePathConfig)
        {
            // The schedule file is the only one read with false as the last argument of
            // ReadCustomFileName; all the others pass true.
            HydraulicStructures.Business.Modules.ModuleReservoir.ReadReservoirDataFile(subSystem, ModelUtils.ReadCustomFileName(modelFilePathConfig, "RESERVOIR_DAT", true), false);
            HydraulicStructures.Business.Modules.ModuleChannel.ReadChannelDataFile(subSystem, ModelUtils.ReadCustomFileName(modelFilePathConfig, "CHANNEL_DAT", true));
            HydraulicStructures.Business.Modules.ModuleFlowControlStructure.ReadFlowControlDataFile(subSystem, ModelUtils.ReadCustomFileName(modelFilePathConfig, "FLOW_CONTROL_STRUCTURES_DAT", true), false);
            // Force ReadCropsFile=false as UI and crops are not correct so the logic is not applied here
            HydraulicStructures.Business.Modules.ModuleAgriculture.ReadAgricultureDataFile(subSystem, ModelUtils.ReadCustomFileName(modelFilePathConfig, "AGRICULTURE_DAT", true), false);
            HydraulicStructures.Business.Modules.ModuleWaterConsumer.ReadWaterConsumersDataFile(subSystem, ModelUtils.ReadCustomFileName(modelFilePathConfig, "WATERCONSUMER_DAT", true), false);
            // Schedules are read last, after the structures they may refer to have been loaded.
            HydraulicStructures.Business.Modules.ModuleSchedule.ReadScheduleDataFile(subSystem, ModelUtils.ReadCustomFileName(modelFilePathConfig, "SCHEDULE_DAT", false));
            // Check Consistency
            CheckSubSystemConsistency(subSystem);
        }

        /// <summary>
        /// Checks for errors in the subsystem, such as lack of matching and UniqueNames
        /// </summary>
        /// <param name="subSystem">Subsystem to be verified</param>
        public static void CheckSubSystemConsistency(SubSystem subSystem)
        {
            Boolean errorFlag = false;
            // Verify if there are no Water Containers with the same Name
            var q1 = from wc in subSystem.WaterContainers
                     group wc by wc.Name into g
                     select new { Key = g.Key, Count = g.Count() };
            // Duplicate names in containers or in connectors are only reported here; checking
            // continues so that every problem is printed before exiting.
            var l1 = q1.ToList().Where(x => x.Count > 1);
            foreach (var waterContainer in l1)
            {
                Console.WriteLine("Water Containers with the same name: " + waterContainer.Key);
                errorFlag = true;
            }
            // Verify if there are no Water Objects Connectors with the same Name
            var q2 = from wc in subSystem.WaterObjectConnectores
                     group wc by wc.Name into g
                     select new { Key = g.Key, Count = g.Count() };
            var l2 = q2.ToList().Where(x => x.Count > 1);
            foreach (var waterContainer in l2)
            {
                Console.WriteLine("Water Object Conector with the same name: " + waterContainer.Key);
                errorFlag = true;
            }
            // Verify if there are unconnected Containers
            foreach (WaterObjectConnector connector in subSystem.WaterObjectConnectores)
            {
                // From and To are checked separately, so a connector with both ends missing prints
                // two lines.
                if (connector.From == null)
                {
                    Console.WriteLine("Invalid FROM connector: " + connector.Name);
                    errorFlag = true;
                }
                if (connector.To == null)
                {
                    Console.WriteLine("Invalid TO connector: " + connector.Name);
                    errorFlag = true;
                }
            }
            if (errorFlag)
            {
                Console.WriteLine("Press enter to exit");
                // Any error ends the whole process with exit code -1 rather than throwing.
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Uppdates the flow in every Water Object Connector in this Sub System, based on the order of each container.
        /// </summary>
        /// <param name="subSystem">Subsystem to be updated</param>
        /// <param name="timeStep">Current Timestep</param>
        /// <param name="useOptimization">True for optimization, currently not used</param>
        /// <remarks>The connectors are updated in the following sequence: Start with Gates to see how much water they will allow in the Streams, next the FreeFlows to use the downstream water and reduce it
        /// to allow the PowerPlants to Update, Then update the Powerplants since these are priority, after that the PumpingStations for Checking and the rest of the water is sent to the main reservoir</remarks>
        public static void UpdateFlowThroughWaterObjectConnector(SubSystem subSystem, double timeStep, Boolean useOptimization)
        {
            // Connectors are processed by the order of their destination, lowest first, so those
            // feeding the end containers run before those further upstream. An automatic gate then
            // sees the outflows of its destination already updated in this step. OrderBy is
            // stable, so connectors with equal order keep their list order.
            foreach (WaterObjectConnector connector in subSystem.WaterObjectConnectores.OrderBy(wc => wc.To.OrderNumber))
            {
                // Identify the type of Connector
                if (connector is ManualGate)
                {
                    ProcessManualGate(connector as ManualGate, timeStep);
                    continue;
                }
                else if (connector is AutomaticGate)
                {
                    ProcessAutomaticGate(connector as AutomaticGate, timeStep);
                    continue;
                }
                else if (connector is PumpingStation)
                {
                    ProcessPumpingStation(connector as PumpingStation, timeStep);
                    continue;
                }
                else if (connector is PowerPlant)
                {
                    ProcessPowerPlant(connector as PowerPlant, timeStep);
                    continue;
                }
                else if (connector is FreeFlowConnector)
                {
                    ProcessFreeFlow(connector as FreeFlowConnector, timeStep);
                    continue;
                }
            }
        }

        /// <summary>
        /// Processes a ManualGate to update its flow
        /// </summary>
        /// <param name="manualGate">ManualGate to be processed</param>
        /// <param name="timeStep">Current Timestep</param>
        public static void ProcessManualGate(ManualGate manualGate, double timeStep)
        {
            // The flow from the previous step is kept in CurrentFlowOld before the new one is
            // computed; both the optimized path and the ramp limits measure from it.
            manualGate.CurrentFlowOld = manualGate.CurrentFlowNew;
            // In case of optimization, Manual Gate has to have a different logic
            if (manualGate.IsOptimized)
            {
                // An optimized gate ramps toward OptimizedFlow by MaxdQdT * timeStep per step and
                // stops exactly on it. For example, old 3, target 4, MaxdQdT 2 and timeStep 1
                // reach 4 with OPENGATESTOPPED. The ramp only ever increases the flow toward a
                // positive target, so a target below the current flow is reached in one step. A
                // target of zero or less closes the gate by the ramp rate until it reaches zero.
                if (manualGate.OptimizedFlow > 0)
                {
                    if (manualGate.CurrentFlowOld + manualGate.MaxdQdT * timeStep > manualGate.OptimizedFlow)
                    {
                        manualGate.CurrentFlowNew = manualGate.OptimizedFlow;
                        manualGate.GateStatus = Gate.GateStatusTypes.OPENGATESTOPPED;
                    }
                    else
                    {
                        manualGate.CurrentFlowNew = manualGate.CurrentFlowOld + manualGate.MaxdQdT * timeStep;
                        manualGate.GateStatus = Gate.GateStatusTypes.OPENINGGATE;
                    }
                }
                else
                {
                    if (manualGate.CurrentFlowOld - manualGate.MaxdQdT * timeStep < 0)
                    {
                        manualGate.CurrentFlowNew = 0;
                        manualGate.GateStatus = Gate.GateStatusTypes.FULLYCLOSED;
                    }
                    else
                    {
                        manualGate.CurrentFlowNew = manualGate.CurrentFlowOld - manualGate.MaxdQdT * timeStep;
                        manualGate.GateStatus = Gate.GateStatusTypes.CLOSINGGATE;
                    }
                }
                // Optimized gates skip the start and stop conditions entirely.
                return;
            }

            // The start condition takes priority over the stop condition when both are true. If
            // neither is true, a gate that was moving keeps moving in the same direction, and any
            // other status leaves the flow unchanged.
            if (manualGate.StartOperationCondition.CurrentResult == LogicalTest.Results.True)
            {
                manualGate.OpenGate(timeStep);
            }
            else if (manualGate.StopOperationCondition.CurrentResult == LogicalTest.Results.True)
            {
                manualGate.CloseGate(timeStep);
            }
            else
            {
                if (manualGate.GateStatus == Gate.GateStatusTypes.OPENINGGATE)
                {
                    manualGate.OpenGate(timeStep);
                }
                else if (manualGate.GateStatus == Gate.GateStatusTypes.CLOSINGGATE)
                {
                    manualGate.CloseGate(timeStep);
                }
            }
        }


        /// <summary>
        /// Processes a AutomaticGate to update its flow
        /// </summary>
        /// <param name="automaticGate">AutomaticGate to be processed</param>
        /// <param name="timeStep">Current Timestep</param>
        public static void ProcessAutomaticGate(AutomaticGate automaticGate, double timeStep)
        {

            //Calculates outflows of the destination container
            Double sumOutflow = 0;
            foreach (WaterObjectConnector outflowConnection in automaticGate.To.OutflowConnections)
            {
                sumOutflow = sumOutflow + outflowConnection.CurrentFlowNew;
            }

            // Calculates Water Consumers of the destination container
            Double sumWaterConsumers = 0;
            foreach (WaterConsumer consumer in automaticGate.To.WaterConsumers)
            {
                sumWaterConsumers = sumWaterConsumers + consumer.CurrentFlow;
            }

            // Calculates Evaporation of the destination container
            Double evaporationIn = 0;
            if (automaticGate.To.EvaporationActive)
                evaporationIn = evaporationIn + automaticGate.To.CurrentEvaporationFlow;

            // Calculates Precipitation of the destination container
            Double precipitationIn = 0;
            if (automaticGate.To.PrecipitationActive)
                precipitationIn = precipitationIn + automaticGate.To.CurrentPrecipitationFlow;


            // Calculates required flow
            Double requiredFlow = Math.Max(sumOutflow + sumWaterConsumers + evaporationIn + automaticGate.To.CurrentLossFlow - precipitationIn, 0);

            // Calculation of flow through change gate.
            automaticGate.CurrentFlowOld = automaticGate.CurrentFlowNew;

            // Opens Gate
            if (requiredFlow > 0)
            {
                // When opening, the increase is capped by the ramp rate first and then by
                // MaximumFlow. When closing, only the ramp rate applies, with no MaximumFlow cap.
                // For example, old flow 4, required 10, MaxdQdT 2, timeStep 1 and MaximumFlow 5
                // give min(6, 5) = 5.
                if (requiredFlow > automaticGate.CurrentFlowOld)
                {
                    // Opening
                    // New flow can´t be increased faster than its maximum dQdT
                    if (requiredFlow > automaticGate.CurrentFlowOld + automaticGate.MaxdQdT * timeStep)
                        automaticGate.CurrentFlowNew = automaticGate.CurrentFlowOld + automaticGate.MaxdQdT * timeStep;
                    else
                        automaticGate.CurrentFlowNew = requiredFlow;
                    // New flow can´t be more than the maximum Flow of the Gate
                    automaticGate.CurrentFlowNew = Math.Min(automaticGate.CurrentFlowNew, automaticGate.MaximumFlow);
                }
                else
                {
                    // Closing
                    // New flow can´t be reduced faster than its maximum dQdT
                    if (requiredFlow < automaticGate.CurrentFlowOld - automaticGate.MaxdQdT * timeStep)
                        automaticGate.CurrentFlowNew = automaticGate.CurrentFlowOld - automaticGate.MaxdQdT * timeStep;
                    else
                        automaticGate.CurrentFlowNew = requiredFlow;
                }
                // Status is set to OPENGATESTOPPED whenever some flow is required, even if the
                // ramp limit stopped the gate short of the required flow.
                automaticGate.GateStatus = Gate.GateStatusTypes.OPENGATESTOPPED;

            }
            else
            {
                // With no required flow the gate closes by at most MaxdQdT * timeStep per step.
                // For example, old flow 5, MaxdQdT 2 and timeStep 1 give 3 and CLOSINGGATE; an old
                // flow of 1.5 would go straight to 0 and FULLYCLOSED.
                if (automaticGate.CurrentFlowOld > automaticGate.MaxdQdT * timeStep)
                {
                    automaticGate.CurrentFlowNew = automaticGate.CurrentFlowOld - automaticGate.MaxdQdT * timeStep;
                    automaticGate.GateStatus = Gate.GateStatusTypes.CLOSINGGATE;
                }
                else
                {
                    automaticGate.CurrentFlowNew = 0;
                    automaticGate.GateStatus = Gate.GateStatusTypes.FULLYCLOSED;
                }
            }
        }

    }
}
