/*
 * Links the water containers of a subsystem with flow-control structures such as gates, pumping
 * stations and power plants, and reads or writes these structures in a keyword data file. The
 * constructor first loads the structures from the file named by the FLOW_CONTROL_STRUCTURES_DAT
 * keyword, if one is given. It then adds an automatic gate or a free-flow connector wherever a
 * channel's pieces are still unlinked. Because gates are only generated where
 * WaterContainersAreConnected returns false, connections defined in the file win over generated
 * ones. ReadFlowControlDataFile and WriteFlowControlDataFile share one layout: a
 * <BeginControl>/<EndControl> block per connector, with nested pump or turbine blocks and a
 * turbine curve block.
 */
using System;
using System.IO;
using System.Linq;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Utils;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;

namespace CalviNor.HydraulicStructures.Business.Modules
{
    public class ModuleFlowControlStructure
    {
        /// <summary>
        /// Path taken from the FLOW_CONTROL_STRUCTURES_DAT keyword; null or empty means no
        /// structures are read from file.
        /// </summary>
        private string dataFile;
        private string hdfFile;
        private string timeSerieFile;
        private EnterData timeSeriesResults;
        /// <summary>
        /// Runs the whole setup for one subsystem. File reading must come before gate generation,
        /// so that connectors loaded from file count as existing links and are not duplicated.
        /// </summary>
        public ModuleFlowControlStructure(SubSystem subSystem)
        {
            // A ModelException pauses for the user and then ends the process with exit code 0. Any
            // other exception is printed and rethrown unchanged.
            try
            {
                readKeywords(subSystem);
                foreach (var channel in subSystem.ChannelsInSubSystem)
                {
                    // Open channels and tunnels get an automatic gate at the inlet and between
                    // each pair of consecutive reaches that is not yet connected.
                    if (channel.ChannelType == Channel.ChannelTypes.OpenChannel || channel.ChannelType == Channel.ChannelTypes.Tunnel)
                    {
                        // Tunnels must have a zero opening/closing time; a nonzero value is
                        // overwritten with 0 after a warning is logged, so gates generated below
                        // use 0.
                        if (channel.ChannelType == Channel.ChannelTypes.Tunnel && channel.DefaultOpenClosingTime != 0)
                        {
                            ModelUtils.LogErrorMessage("Default open closing time in gravity conduits set to zero: " + channel.Name, ModelUtils.ErrorTypes.Warning);
                            channel.DefaultOpenClosingTime = 0;
                        }

                        // Reaches.First() throws InvalidOperationException for a channel without
                        // reaches; the general handler below prints that and rethrows.
                        if (!subSystem.WaterContainersAreConnected(channel.InletContainer, channel.Reaches.First()))
                        {
                            AutomaticGate newGate =  new AutomaticGate();
                            // The inlet gate can carry at most the first reach's maximum flow.
                            newGate.MaximumFlow = channel.Reaches[0].MaximumFlow;
                            newGate.OpenClosingTime = channel.DefaultOpenClosingTime;
                            newGate.Name = channel.InletContainer.Name + " - " + channel.Reaches[0].Name;
                            HydraulicStructuresHandler.CreateConnectionBetweenWaterContainer(channel.InletContainer, channel.Reaches[0], newGate);
                            HydraulicStructuresHandler.AddWaterStructureToSubSystem(newGate, subSystem);
                        }

                        // Loops over neighbouring pairs: with three reaches it checks (0,1) and
                        // (1,2). With a single reach the loop body never runs.
                        for (int i = 0; i < channel.Reaches.Count - 1; i++)
                        {
                            if (!subSystem.WaterContainersAreConnected(channel.Reaches[i], channel.Reaches[i + 1]))
                            {
                                AutomaticGate newGate = new AutomaticGate();
                                // The gate takes the smaller capacity of the two reaches it joins,
                                // e.g. reaches of 12 and 8 give a gate of 8.
                                newGate.MaximumFlow = Math.Min(channel.Reaches[i].MaximumFlow, channel.Reaches[i+1].MaximumFlow);
                                newGate.OpenClosingTime = channel.DefaultOpenClosingTime;
                                newGate.Name = channel.Reaches[i].Name + " - " + channel.Reaches[i+1].Name;
                                HydraulicStructuresHandler.CreateConnectionBetweenWaterContainer(channel.Reaches[i], channel.Reaches[i+1], newGate);
                                HydraulicStructuresHandler.AddWaterStructureToSubSystem(newGate, subSystem);
                            }
                        }
                    }
                    else if (channel.ChannelType == Channel.ChannelTypes.FreeFlowConnector)
                    {
                        if (!subSystem.WaterContainersAreConnected(channel.InletContainer, channel.OutletContainer))
                        {
                            FreeFlowConnector connector = new FreeFlowConnector();
                            // Starting at double.MaxValue makes the loop yield the smallest reach
                            // capacity: reaches of 12, 8 and 10 give 8. A channel with no reaches
                            // keeps double.MaxValue.
                            double maxConnectorFlow = double.MaxValue;
                            foreach (var reach in channel.Reaches)
                            {
                                maxConnectorFlow = Math.Min(maxConnectorFlow, reach.MaximumFlow);
                            }

                            connector.MaximumFlow = maxConnectorFlow;
                            connector.Name = channel.InletContainer.Name + " - " + channel.OutletContainer.Name;
                            HydraulicStructuresHandler.CreateConnectionBetweenWaterContainer(channel.InletContainer, channel.OutletContainer, connector);
                            HydraulicStructuresHandler.AddWaterStructureToSubSystem(connector, subSystem);
                        }
                    }
                }
            }
            catch (ModelException)
            {
                // Waits for Enter before exiting so the console output stays readable.
                Console.WriteLine("Press enter to exit");
                Console.ReadLine();
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unhandled Exception: " + ex);
                throw;
            }
        }

        /// <summary>
        /// Loads structures only when the keyword gives a file name; otherwise the subsystem keeps
        /// only what the constructor generates.
        /// </summary>
        private void readKeywords(SubSystem subSystem)
        {
            dataFile =ModelUtils.ReadFileName("FLOW_CONTROL_STRUCTURES_DAT", false);
            if (string.IsNullOrEmpty(dataFile)) return;
            ReadFlowControlDataFile(subSystem, dataFile);
        }

        /// <summary>
        /// Writes one control block per connector in the subsystem, in collection order. The
        /// keywords match those ReadFlowControlDataFile expects.
        /// </summary>
        public static void WriteFlowControlDataFile(SubSystem subSystem, string dataFile)
        {
            using (EnterData enterData = new EnterData(dataFile, FileAccess.Write, true))
            {
                // From and To are optional here; a null end omits its keyword, and reading that
                // file back logs it as a missing keyword.
                foreach (var structure in subSystem.WaterObjectConnectores)
                {
                    enterData.WriteLine("<BeginControl>");
                    enterData.WriteLine("NAME", structure.Name);
                    enterData.WriteLine("CONNECTOR_TYPE", (int)structure.ConnectorType);
                    if (structure.From != null)
                        enterData.WriteLine("CONNECTOR_FROM", structure.From.Name);
                    if (structure.To != null)
                        enterData.WriteLine("CONNECTOR_TO", structure.To.Name);
                    // The reader defaults TIME_SERIES to true when it is absent; writing it always
                    // keeps the flag exact.
                    enterData.WriteLine("TIME_SERIES", structure.WriteTimeSeries);

                    // Gates, or any type not listed, throws ArgumentOutOfRangeException, which
                    // leaves the using block before Save is reached.
                    switch (structure.ConnectorType)
                    {
                        case WaterObjectConnector.ConnectorTypes.AutomaticGate:
                            enterData.WriteLine("OPENING_CLOSING_TIME", ((AutomaticGate)structure).OpenClosingTime);
                            enterData.WriteLine("MAX_FLOW_VALUE", ((AutomaticGate)structure).MaximumFlow);
                            break;
                        case WaterObjectConnector.ConnectorTypes.ManualGate:
                            enterData.WriteLine("OPENING_CLOSING_TIME", ((ManualGate)structure).OpenClosingTime);
                            enterData.WriteLine("MAX_FLOW_VALUE", ((ManualGate)structure).MaximumFlow);
                            break;
                        case WaterObjectConnector.ConnectorTypes.PumpingStation:
                            var pumpingStation = structure as PumpingStation;
                            // FIXED_LEVEL is written only when the flag is set. The reader
                            // defaults the flag to false and only looks for FIXED_LEVEL when it is
                            // true.
                            if (pumpingStation.PumpsToFixedLevel)
                            {
                                enterData.WriteLine("PUMP_TO_FIXED_LEVEL", true);
                                enterData.WriteLine("FIXED_LEVEL", pumpingStation.FixedLevel);
                            }
                            writeEnergyInformation(dataFile, enterData, pumpingStation);

                            // Only active pumps are written, and without an ACTIVE keyword. The
                            // reader marks such pumps active, so a write followed by a read drops
                            // inactive pumps.
                            foreach (var pump in pumpingStation.Pumps.Where(x => x.PumpStatusType == Pump.PumpStatusTypes.Active))
                            {
                                enterData.WriteLine("<<BeginPump>>");
                                enterData.WriteLine("PUMP_NAME", pump.Name);
                                enterData.WriteLine("NOMINAL_FLOW", pump.NominalFlow);
                                enterData.WriteLine("NOMINAL_HEIGHT", pump.NominalHeight);
                                enterData.WriteLine("HEAD_LOSS", pump.HeadLoss);
                                enterData.WriteLine("EFFICIENCY", pump.Efficiency);
                                enterData.WriteLine("<<EndPump>>");
                            }
                            break;
                        case WaterObjectConnector.ConnectorTypes.PowerPlant:
                            // The power plant's energy tariff is written before its turbines, in
                            // the same order the reader expects.
                            writeEnergyInformation(dataFile, enterData, structure as IEnergy);
                            // Only active turbines are written; the reader marks every turbine it
                            // loads as active.
                            var turbines =
                                ((PowerPlant) structure).Turbines.Where(
                                    x => x.TurbineStatusType == Turbine.TurbineStatusTypes.Active);
                            foreach (var turbine in turbines)
                            {
                                enterData.WriteLine("<<BeginTurbine>>");
                                enterData.WriteLine("TURBINE_NAME", turbine.Name);
                                enterData.WriteLine("NOMINAL_FLOW", turbine.NominalFlow);
                                enterData.WriteLine("NOMINAL_HEIGHT", turbine.NominalHeight);
                                enterData.WriteLine("AXIS_LEVEL", turbine.AxisLevel);
                                enterData.WriteLine("TURBINE_TYPE", (int) turbine.TurbineType);
                                enterData.WriteLine("<<<BeginCurve>>>");
                                foreach (var turbineEfficiency in turbine.TurbineEfficiencies)
                                {
                                    // Each curve point is written as flow and generator output
                                    // separated by spaces. The reader splits on runs of whitespace
                                    // and takes the first two tokens.
                                    enterData.WriteLine(turbineEfficiency.Flow + "    " + turbineEfficiency.GeneratorOutputInKW);
                                }
                                enterData.WriteLine("<<<EndCurve>>>");
                                enterData.WriteLine("<<EndTurbine>>");

                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    enterData.WriteLine("<EndControl>");
                }
                // Save is called once, after all blocks have been written.
                enterData.Save();
            }
        }

        /// <summary>
        /// Only the tariff name is written. The reader logs a missing ENERGY_TARIFF for pumping
        /// stations and power plants.
        /// </summary>
        private static void writeEnergyInformation(string dataFile, EnterData enterData, IEnergy energyItem)
        {
            enterData.WriteLine("ENERGY_TARIFF", energyItem.EnergyTariffName);
        }

        /// <summary>
        /// Builds one connector per control block, connects it between its named containers and
        /// registers it, with its pumps or turbines, in the subsystem. cancelOnException only
        /// decides whether an unresolved FROM or TO name is logged as an error.
        /// </summary>
        public static void ReadFlowControlDataFile(SubSystem subSystem, string dataFile, bool cancelOnException = true)
        {
            using (EnterData enterData = new EnterData(dataFile, FileAccess.Read, false))
            {
                // The loop runs once for each control block that ExtractBlock finds, and ends when
                // none is left.
                while (enterData.ExtractBlock("<BeginControl>", "<EndControl>"))
                {
                    WaterObjectConnector newConnector;
                    // If CONNECTOR_TYPE is missing the type stays Gates. When logging returns,
                    // Gates falls to the default branch below and throws
                    // ArgumentOutOfRangeException.
                    WaterObjectConnector.ConnectorTypes connectorType = WaterObjectConnector.ConnectorTypes.Gates;
                    int connectorTypeInt = int.MinValue;
                    if (enterData.GetData("CONNECTOR_TYPE", ref connectorTypeInt))
                        connectorType = (WaterObjectConnector.ConnectorTypes) connectorTypeInt;
                    else
                        ModelUtils.LogMissingKeyword("CONNECTOR_TYPE", dataFile);
                    switch (connectorType)
                    {
                        case WaterObjectConnector.ConnectorTypes.AutomaticGate:
                            newConnector = new AutomaticGate();
                            break;
                        case WaterObjectConnector.ConnectorTypes.ManualGate:
                            newConnector = new ManualGate();
                            break;
                        case WaterObjectConnector.ConnectorTypes.PumpingStation:
                            newConnector = new PumpingStation();
                            break;
                        case WaterObjectConnector.ConnectorTypes.PowerPlant:
                            newConnector = new PowerPlant();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    newConnector.ConnectorType = connectorType;
                    // The geometry starts at the origin and is replaced only when both coordinates
                    // are present. Because of &&, COORD_Y is not read when COORD_X is missing.
                    newConnector.Geometry = new Point(0, 0);


                    string name = "";
                    if (enterData.GetData("NAME", ref name)) newConnector.Name = name;

                    double coordX = double.NaN;
                    double coordY = double.NaN;
                    if (enterData.GetData("COORD_X", ref coordX) &&
                        enterData.GetData("COORD_Y", ref coordY)) newConnector.Geometry = new Point(coordX, coordY);

                    // Connectors write time series unless the block sets TIME_SERIES to false.
                    bool timeSeries = true;
                    enterData.GetData("TIME_SERIES", ref timeSeries);
                    newConnector.WriteTimeSeries = timeSeries;

                    string connectorFrom ="";
                    string connectorTo = "";
                    if (!enterData.GetData("CONNECTOR_FROM", ref connectorFrom))
                        ModelUtils.LogMissingKeyword("CONNECTOR_FROM", dataFile);
                    if (!enterData.GetData("CONNECTOR_TO", ref connectorTo))
                        ModelUtils.LogMissingKeyword("CONNECTOR_TO", dataFile);

                    // A name is first looked up as a water container and, failing that, as a
                    // channel.
                    WaterContainer from = subSystem.GetWaterContainerByName(connectorFrom);
                    WaterContainer to = subSystem.GetWaterContainerByName(connectorTo);

                    if (from == null)
                    {
                        var container = subSystem.GetChannelByName(connectorFrom);
                        // A channel used as the source gives its last reach, and one used as the
                        // target gives its first reach, so the flow joins the channel at its ends.
                        if (container != null) from = container.Reaches.Last();
                    }

                    if (to == null)
                    {
                        var container = subSystem.GetChannelByName(connectorTo);
                        if (container != null) to = container.Reaches.First();
                    }
                    
                    // With cancelOnException false, unresolved ends are not logged and are passed
                    // as null to CreateConnectionBetweenWaterContainer.
                    if (cancelOnException)
                    {
                        if(from == null) ModelUtils.LogErrorMessage("Invalid FROM Container " + connectorFrom + " at " + newConnector.Name);
                        if (to == null) ModelUtils.LogErrorMessage("Invalid TO Container " + connectorTo + " at " + newConnector.Name);
                    }

                    // The connection is made before the type-specific keywords are read, so it is
                    // already in place when pumps or turbines are added.
                    HydraulicStructuresHandler.CreateConnectionBetweenWaterContainer(from, to, newConnector);

                    switch (connectorType)
                    {
                        case WaterObjectConnector.ConnectorTypes.AutomaticGate:
                            // A missing OPENING_CLOSING_TIME falls back to 1 without a log entry.
                            // A missing MAX_FLOW_VALUE is logged and leaves the gate's MaximumFlow
                            // as constructed.
                            double ocTime = 1;
                            enterData.GetData("OPENING_CLOSING_TIME", ref ocTime);
                            ((AutomaticGate) newConnector).OpenClosingTime = ocTime;

                            double maxFlowInGate = double.NaN;
                            if (enterData.GetData("MAX_FLOW_VALUE", ref maxFlowInGate))
                                ((AutomaticGate) newConnector).MaximumFlow = maxFlowInGate;
                            else
                                ModelUtils.LogMissingKeyword("MAX_FLOW_VALUE", dataFile);

                            // Gates open gradually unless OPEN_GRADUALLY is set to false.
                            bool openGradually = true;
                            enterData.GetData("OPEN_GRADUALLY", ref openGradually);
                            ((AutomaticGate) newConnector).OpenGradually = openGradually;
                            break;
                        case WaterObjectConnector.ConnectorTypes.ManualGate:
                            // Manual gates use the same keywords and defaults as automatic gates.
                            double ocTimeManual = 1;
                            enterData.GetData("OPENING_CLOSING_TIME", ref ocTimeManual);
                            ((ManualGate) newConnector).OpenClosingTime = ocTimeManual;

                            double maxFlowInManualGate = double.NaN;
                            if (enterData.GetData("MAX_FLOW_VALUE", ref maxFlowInManualGate))
                                ((ManualGate) newConnector).MaximumFlow = maxFlowInManualGate;
                            else
                                ModelUtils.LogMissingKeyword("MAX_FLOW_VALUE", dataFile);

                            bool openGraduallyManual = true;
                            enterData.GetData("OPEN_GRADUALLY", ref openGraduallyManual);
                            ((ManualGate) newConnector).OpenGradually = openGraduallyManual;
                            break;
                        case WaterObjectConnector.ConnectorTypes.PowerPlant:
                            // The energy tariff is read at control-block level, before the nested
                            // turbine blocks are searched.
                            readEnergyOptions(enterData, newConnector as IEnergy, cancelOnException);
                            // Each turbine block found inside the control block adds one turbine;
                            // a plant with none keeps an empty turbine list.
                            while (enterData.ExtractBlock("<<BeginTurbine>>", "<<EndTurbine>>"))
                            {
                                Turbine newTurbine = new Turbine();
                                // Every turbine read from file is active, since the format has no
                                // status keyword for turbines.
                                newTurbine.TurbineStatusType = Turbine.TurbineStatusTypes.Active;

                                string name2 = "";
                                if (enterData.GetData("TURBINE_NAME", ref name2)) newTurbine.Name = name2;
                                else ModelUtils.LogMissingKeyword("TURBINE_NAME", dataFile);

                                double nominalFlow = double.NaN;
                                if (enterData.GetData("NOMINAL_FLOW", ref nominalFlow)) newTurbine.NominalFlow = nominalFlow;
                                else ModelUtils.LogMissingKeyword("NOMINAL_FLOW", dataFile);

                                double nominalHead = double.NaN;
                                if (enterData.GetData("NOMINAL_HEIGHT", ref nominalHead))
                                    newTurbine.NominalHeight = nominalHead;
                                else ModelUtils.LogMissingKeyword("NOMINAL_HEIGHT", dataFile);

                                double axisLevel = double.NaN;
                                if (enterData.GetData("AXIS_LEVEL", ref axisLevel)) newTurbine.AxisLevel = axisLevel;
                                else ModelUtils.LogMissingKeyword("AXIS_LEVEL", dataFile);

                                int turbineTypeInt = int.MinValue;
                                if (enterData.GetData("TURBINE_TYPE", ref turbineTypeInt)) newTurbine.TurbineType = (Turbine.TurbineTypes)turbineTypeInt;
                                else ModelUtils.LogMissingKeyword("TURBINE_TYPE", dataFile);

                                // Each line between the curve markers becomes one efficiency
                                // point: "12.5    340" gives flow 12.5 and output 340. The line
                                // range from GetReadingLimits is inclusive at both ends.
                                enterData.ExtractBlock("<<<BeginCurve>>>", "<<<EndCurve>>>");
                                for (int j = enterData.GetReadingLimits().StartLine; j <= enterData.GetReadingLimits().EndLine; j++)
                                {
                                    var curveLine = enterData.GetFullLine(j);
                                    var splitCurveData = System.Text.RegularExpressions.Regex.Split(curveLine, "\\s+");
                                    newTurbine.AddTurbineEfficiency(new TurbineEfficency(EnterData.ConvertToDouble(splitCurveData[0]), EnterData.ConvertToDouble(splitCurveData[1])));
                                }
                                // Ends the curve block before the next turbine block is searched.
                                enterData.ReleaseBlock();

                                // The turbine is registered in the subsystem and also attached to
                                // its plant.
                                HydraulicStructuresHandler.AddWaterStructureToSubSystem(newTurbine, subSystem);
                                ((PowerPlant)newConnector).AddTurbine(newTurbine);
                            }
                            break;
                        case WaterObjectConnector.ConnectorTypes.PumpingStation:
                            // The fixed-level flag defaults to false, and FIXED_LEVEL is read only
                            // when the flag is true.
                            bool pumpsToFixedLevel = false;
                            enterData.GetData("PUMP_TO_FIXED_LEVEL", ref pumpsToFixedLevel);
                            ((PumpingStation) newConnector).PumpsToFixedLevel = pumpsToFixedLevel;
                            if (pumpsToFixedLevel)
                            {
                                double fixedLevel = 0;
                                if (enterData.GetData("FIXED_LEVEL", ref fixedLevel))
                                    ((PumpingStation) newConnector).FixedLevel = fixedLevel;
                                else
                                    ModelUtils.LogMissingKeyword("FIXED_LEVEL", dataFile);
                            }

                            // The energy tariff is read after the fixed-level settings and before
                            // the pump blocks.
                            readEnergyOptions(enterData, newConnector as IEnergy, cancelOnException);

                            // Each pump block adds one pump; no pump blocks leaves the station
                            // with no pumps.
                            while (enterData.ExtractBlock("<<BeginPump>>", "<<EndPump>>"))
                            {
                                Pump newPump = new Pump();

                                string name2 = "";
                                if (enterData.GetData("PUMP_NAME", ref name2)) newPump.Name = name2;
                                else ModelUtils.LogMissingKeyword("PUMP_NAME", dataFile);
                                
                                double nominalFlow = double.NaN;
                                if (enterData.GetData("NOMINAL_FLOW", ref nominalFlow)) newPump.NominalFlow = nominalFlow;
                                else ModelUtils.LogMissingKeyword("NOMINAL_FLOW", dataFile);

                                double nominalHead = double.NaN;
                                if (enterData.GetData("NOMINAL_HEIGHT", ref nominalHead))  newPump.NominalHeight = nominalHead;
                                else ModelUtils.LogMissingKeyword("NOMINAL_HEIGHT", dataFile);

                                double headLoss = double.NaN;
                                if (enterData.GetData("HEAD_LOSS", ref headLoss))
                                    newPump.HeadLoss = headLoss;
                                else ModelUtils.LogMissingKeyword("HEAD_LOSS", dataFile);

                                double efficiency = double.NaN;
                                if (enterData.GetData("EFFICIENCY", ref efficiency))
                                    newPump.Efficiency = efficiency;
                                else ModelUtils.LogMissingKeyword("EFFICIENCY", dataFile);

                                // ACTIVE is optional: a missing keyword gives an active pump, and
                                // false gives an inactive one.
                                bool pumpActive = true;
                                if (enterData.GetData("ACTIVE", ref pumpActive)) newPump.PumpStatusType = pumpActive ? Pump.PumpStatusTypes.Active : Pump.PumpStatusTypes.Inactive;
                                else newPump.PumpStatusType = Pump.PumpStatusTypes.Active;

                                HydraulicStructuresHandler.AddWaterStructureToSubSystem(newPump, subSystem);
                                ((PumpingStation)newConnector).AddPump(newPump);
                            }
                            break;
                        default:
                            throw new NotSupportedException("Invalid WaterObject Connector");
                    }
                    // The connector is registered last, after its pumps or turbines have been
                    // added to it.
                    HydraulicStructuresHandler.AddWaterStructureToSubSystem(newConnector, subSystem);
                    
                }
            }
        }

        /// <summary>
        /// Reads only the tariff name; a missing tariff is logged against the file name held by
        /// enterData.
        /// </summary>
        private static void readEnergyOptions(EnterData enterData, IEnergy newConnector, bool cancelOnException)
        {
            string energyTariffName = "";
            if(enterData.GetData("ENERGY_TARIFF", ref energyTariffName)) newConnector.EnergyTariffName = energyTariffName;
            else ModelUtils.LogMissingKeyword("ENERGY_TARIFF", enterData.FileName);
        }

        public void Finalize(SubSystem subSystem)
        {
        }
     }
}
