/*
 * Copies irrigation and energy-tariff reference data from a server database, reached through a
 * named connection, into the local client database, matching records by GUID.
 * SyncronizeCultivatedArea works in stages: irrigation methods, then crop groups with their crops
 * and water needs, then cultivated areas. It commits between stages so that later stages can look
 * up the rows that earlier ones saved. SyncronizeEnergyTariffs applies the same insert-or-update
 * pattern to tariffs and their prices. Both methods read through a server scope and write only
 * through a client scope, and the private copy helpers move a fixed set of fields between two
 * instances of network element types.
 */
using System;
using System.Linq;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CrossSection = CalviNor.HydraulicStructures.Domain.CrossSection;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using WaterContainer = CalviNor.HydraulicStructures.Domain.WaterContainer;
using CalviNor.Utils.DAL;
using Common.Logging;
using NetTopologySuite.IO;
using PT.FrameworkIntegration.DAL;
using DotSpatial.Projections;
using CalviNor.HydraulicStructures.Exceptions;
using CalviNor.Utils.OfficeXML;
using DocumentFormat.OpenXml.Spreadsheet;
using CalviNor.Utils;
using DocumentFormat.OpenXml;

namespace CalviNor.HydraulicStructures.Business
{
    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        /// Shared static logger; the area sync writes a progress message at the start of each
        /// stage.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(HydraulicStructuresHandler));

        /// <summary>
        /// Stops with an exception from Single if the client lacks a matching WaterNeeds scenario,
        /// an existing water need, a crop or an irrigation method that the server data refers to by
        /// GUID.
        /// </summary>
        public static void SyncronizeCultivatedArea(string namedConnection)
        {
            // The server scope is only read from, and every insert or update goes through the
            // client scope; both are disposed when the block ends.
            using (var serverScope = BDManagerBaseClass.Instance.NewNamedISessionScope(namedConnection))
            using (var clientScope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var serverHydraulicDAL = new HydraulicStructuresDAL(serverScope);
                var clientHydraulicDAL = new HydraulicStructuresDAL(clientScope);
                var sharedDAL = new SharedDAL(clientScope);

                // Both sides are loaded in full up front, so each match below is an in-memory GUID
                // search.
                var serverIrriagtionMethods = serverHydraulicDAL.IrrigationMethod.GetAll();
                var clientIrriagtionMethods = clientHydraulicDAL.IrrigationMethod.GetAll();

                var serverCropGroups = serverHydraulicDAL.CropGroup.GetAll(new[] { "Crops" });
                var clientCropGroups = clientHydraulicDAL.CropGroup.GetAll(new[] { "Crops" });

                // These are read through the client scope. Each server water need must find a
                // WaterNeeds scenario here with the same GUID.
                var serverScenarios = sharedDAL.SimulationScenario.GetAllQueryable().Where(x=>x.Type == SimulationScenario.SimulationScenarioTypes.WaterNeeds).ToList();

                //syncronize IrrigationMethods first because these will be linked to crop groups
                logger.Info("Synchronizing IrrigationMethods");
                foreach (var serverMethod in serverIrriagtionMethods)
                {
                    // A server method with no client counterpart gets a fresh IrrigationMethod
                    // that is filled the same way as an existing one; SingleOrDefault throws if
                    // two client methods share a GUID.
                    var clientCurrentMethod = clientIrriagtionMethods.SingleOrDefault(x => x.GUID == serverMethod.GUID) ?? new IrrigationMethod();
                    
                    clientCurrentMethod.CopyMappedObjectProperties<IrrigationMethod, IrrigationMethod>(serverMethod);

                    clientScope.SaveOrUpdate(clientCurrentMethod);
                }
                // Committing and then reloading the method list makes newly inserted methods
                // available to the area stage, which resolves IrrigationMethod by GUID against
                // this list.
                clientScope.CommitWithoutClose();
                clientIrriagtionMethods = clientHydraulicDAL.IrrigationMethod.GetAll();

                //syncronize CropGroups 
                logger.Info("Synchronizing Crop Groups");
                foreach (var serverGroup in serverCropGroups)
                {
                    // A group missing on the client is built from scratch with its crops and water
                    // needs; an existing group is updated in place.
                    var clientCurrentGroup = clientCropGroups.SingleOrDefault(x => x.GUID == serverGroup.GUID);
                    if (clientCurrentGroup == null)
                    {
                        //Add new Crop Group
                        clientCurrentGroup = new CropGroup();
                        clientCurrentGroup.CopyMappedObjectProperties<CropGroup, CropGroup>(serverGroup);

                        //add crops
                        foreach (var serverCrop in serverGroup.Crops)
                        {
                            var clientCurrentCrop = new Crop();
                            clientCurrentCrop.CopyMappedObjectProperties<Crop, Crop>(serverCrop);
                            clientCurrentGroup.AddCrop(clientCurrentCrop);
                        }

                        //add water needs
                        var monitoringStation = sharedDAL.MonitoringStation.GetByNameAndType("TORRENIA", MonitoringStation.MonitoringStationTypes.WaterStructure);
                        foreach (var serverWaterNeeds in serverGroup.WaterNeeds)
                        {
                            // Single throws if the client has no WaterNeeds scenario with the
                            // server scenario's GUID, and the sync stops there.
                            var simulationScenario = serverScenarios.Single(x => x.GUID == serverWaterNeeds.SimulationScenario.GUID);
                            // The WaterNeeds is tied to the client group and to the client-side
                            // scenario, not to server objects, so it references rows in the client
                            // database.
                            var clientCurrentWaterNeeds = new WaterNeeds(clientCurrentGroup, simulationScenario);
                            clientCurrentWaterNeeds.CopyMappedObjectProperties<WaterNeeds, WaterNeeds>(serverWaterNeeds);
                            // Each water need gets a new cyclic time series with the "Plant Water
                            // Needs" parameter and the same scenario as the water need.
                            var timeSeries = new TimeSeries();
                            monitoringStation.AddTimeSeries(timeSeries);
                            timeSeries.Parameter = sharedDAL.Parameter.GetByName("Plant Water Needs");
                            timeSeries.SimulationScenario = simulationScenario;
                            timeSeries.IsCyclic = true;
                            clientCurrentWaterNeeds.WaterNeedsValues = timeSeries;

                            // Values are copied one at a time into new TimeSeriesValue objects, so
                            // the client series holds its own value objects.
                            foreach (var serverWaterNeedValue in serverWaterNeeds.WaterNeedsValues.Values)
                                timeSeries.AddSeriesValue(new TimeSeriesValue(serverWaterNeedValue.Instant, serverWaterNeedValue.Value));

                            clientCurrentGroup.AddWaterNeeds(clientCurrentWaterNeeds);
                        }

                        // The station that now owns the new time series is saved, then the group
                        // that holds the crops and water needs.
                        clientScope.SaveOrUpdate(monitoringStation);
                        clientScope.SaveOrUpdate(clientCurrentGroup);
                    }
                    else
                    {
                        // Map crop grops and water needs
                        clientCurrentGroup.CopyMappedObjectProperties<CropGroup, CropGroup>(serverGroup);

                        foreach (var serverCrop in serverGroup.Crops)
                        {
                            // Crops are matched only inside this group; a server crop with no
                            // match becomes a new Crop added to the group before its properties
                            // are copied.
                            var clientCurrentCrop = clientCurrentGroup.Crops.SingleOrDefault(x => x.GUID == serverCrop.GUID);
                            if (clientCurrentCrop == null)
                            {
                                clientCurrentCrop = new Crop();
                                clientCurrentGroup.AddCrop(clientCurrentCrop);
                            }

                            clientCurrentCrop.CopyMappedObjectProperties<Crop, Crop>(serverCrop);
                        }

                        foreach (var waterNeed in serverGroup.WaterNeeds)
                        {
                            // Single requires every server water need of an existing group to
                            // already exist in the client group with the same GUID; existing
                            // groups get no new water needs here.
                            var existingWaterNeed = clientCurrentGroup.WaterNeeds.Single(x => x.GUID == waterNeed.GUID);
                            // Values are paired by position, so the client series must hold at
                            // least as many values as the server series. Extra client values
                            // beyond that count are left unchanged.
                            for (int i = 0; i < waterNeed.WaterNeedsValues.Values.Count; i++)
                            {
                                // A value is rewritten only when the numbers differ by more than
                                // 1e-15 or the instants differ. For example, 2.5 against
                                // 2.5000000000000004 differs by about 4.4e-16 and is left alone.
                                // When either test fires, both Value and Instant are overwritten.
                                if (Math.Abs(waterNeed.WaterNeedsValues.Values[i].Value - existingWaterNeed.WaterNeedsValues.Values[i].Value) > 0.000000000000001 ||
                                    waterNeed.WaterNeedsValues.Values[i].Instant != existingWaterNeed.WaterNeedsValues.Values[i].Instant)
                                {
                                    existingWaterNeed.WaterNeedsValues.Values[i].Value = waterNeed.WaterNeedsValues.Values[i].Value;
                                    existingWaterNeed.WaterNeedsValues.Values[i].Instant = waterNeed.WaterNeedsValues.Values[i].Instant;
                                }
                            }
                        }

                        clientScope.SaveOrUpdate(clientCurrentGroup);

                    }
                }
                clientScope.CommitWithoutClose();


                // Areas are stored in two passes: the first copies mapped properties, and the
                // second, after a flush, links each area to client-side crops, methods and units.
                var serverAreas = serverHydraulicDAL.CultivatedArea.GetAll();
                var clientAreas = clientHydraulicDAL.CultivatedArea.GetAll();
                logger.Info("Synchronizing Areas (Server Areas)");

                foreach (var serverArea in serverAreas)
                {
                    // Both branches copy the same properties; the only difference is whether a new
                    // CultivatedArea is created first.
                    var clientArea = clientAreas.SingleOrDefault(x => x.GUID == serverArea.GUID);
                    if (clientArea == null)
                    {
                        clientArea = new CultivatedArea();
                        clientArea.CopyMappedObjectProperties<CultivatedArea, CultivatedArea>(serverArea);
                    }
                    else
                    {
                        clientArea.CopyMappedObjectProperties<CultivatedArea, CultivatedArea>(serverArea);
                    }

                    clientScope.SaveOrUpdate(clientArea);
                }

                // Flushing writes the saved areas before the client lists are queried again, so
                // the reload below includes newly inserted areas.
                clientScope.Flush();

                var clientCropAreas = clientHydraulicDAL.Crop.GetAll(new[] { "CropGroup" });
                // Only Local irrigation units are candidates when an area's unit is resolved.
                var clientStructures = clientHydraulicDAL.IrrigationUnit.GetByType(IrrigationUnit.IrrigationUnitTypes.Local);
                clientAreas = clientHydraulicDAL.CultivatedArea.GetAll();
                clientIrriagtionMethods = clientHydraulicDAL.IrrigationMethod.GetAll();

                logger.Info("Synchronizing Areas (Client Areas)");
                // Client areas without a server area of the same GUID are skipped and keep their
                // current links.
                foreach (var clientArea in clientAreas)
                {
                    var serverArea = serverAreas.SingleOrDefault(x => x.GUID == clientArea.GUID);
                    if (serverArea == null) continue;

                    // Single throws if the server area's crop has no client crop with that GUID.
                    // The crop is reassigned only when it is missing or has a different ID, so an
                    // unchanged link is not touched.
                    var clientCrop = clientCropAreas.Single(x => x.GUID == serverArea.Crop.GUID);
                    if (clientArea.Crop == null || clientCrop.ID != clientArea.Crop.ID)
                        clientArea.Crop = clientCrop;

                    var clientMethod = clientIrriagtionMethods.Single(x => x.GUID == serverArea.IrrigationMethod.GUID);
                    if (clientArea.IrrigationMethod == null || clientMethod.ID != clientArea.IrrigationMethod.ID)
                        clientArea.IrrigationMethod = clientMethod;

                    // clientIU is null when no Local client unit matches. The unit is set only on
                    // areas that have none, so an area that already has a unit keeps it even if
                    // the server links another.
                    var clientIU = clientStructures.Where(x => x.GUID == serverArea.IrrigationUnit.GUID).SingleOrDefault();
                    if (clientArea.IrrigationUnit == null)
                        clientArea.IrrigationUnit = clientIU;

                    clientScope.SaveOrUpdate(clientArea);
                }


                // Commits the area links. The server scope is then cleared of the entities it
                // loaded during the sync.
                clientScope.CommitWithoutClose();

                serverScope.Clear();
            }


        }

        /// <summary>
        /// Inserts or updates each server tariff and its prices on the client. Client tariffs and
        /// prices with no server counterpart are left as they are.
        /// </summary>
        public static void SyncronizeEnergyTariffs(string namedConnection)
        {
            using (var serverScope = BDManagerBaseClass.Instance.NewNamedISessionScope(namedConnection))
            using (var clientScope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var serverHydraulicDAL = new HydraulicStructuresDAL(serverScope);
                var clientHydraulicDAL = new HydraulicStructuresDAL(clientScope);
                
                var serverEnergyTariffs = serverHydraulicDAL.EnergyTariff.GetAll();
                var clientTariffs = clientHydraulicDAL.EnergyTariff.GetAll();
                
                foreach (var serverTariff in serverEnergyTariffs)
                {
                    var clientCurrentTariff = clientTariffs.SingleOrDefault(x => x.GUID == serverTariff.GUID);

                    if (clientCurrentTariff == null)
                    {
                        clientCurrentTariff = new EnergyTariff();

                        clientCurrentTariff.CopyMappedObjectProperties<EnergyTariff, EnergyTariff>(serverTariff);

                        foreach (var serverprice in serverTariff.EnergyTariffPrices)
                        {
                            // The constructor takes the period type, schedule type and active
                            // power; the remaining mapped properties are then copied from the
                            // server price.
                            var clientNewPrice = new EnergyTariffPrice(serverprice.DayLightSavingPeriodType, serverprice.EnergyTariffScheduleType,serverprice.ActivePower);
                            clientNewPrice.CopyMappedObjectProperties<EnergyTariffPrice, EnergyTariffPrice>(serverprice);
                            clientCurrentTariff.AddEnergyTariffPrice(clientNewPrice);
                        }

                        clientScope.SaveOrUpdate(clientCurrentTariff);
                    }
                    else
                    {
                        clientCurrentTariff.CopyMappedObjectProperties<EnergyTariff, EnergyTariff>(serverTariff);

                        foreach (var serverTariffPrice in serverTariff.EnergyTariffPrices)
                        {
                            // Prices are matched by GUID only within the current tariff; a missing
                            // price is created with the same three constructor values, added, and
                            // then filled.
                            var clientPrice = clientCurrentTariff.EnergyTariffPrices.SingleOrDefault(x => x.GUID == serverTariffPrice.GUID);

                            if (clientPrice == null)
                            {
                                clientPrice = new EnergyTariffPrice(serverTariffPrice.DayLightSavingPeriodType, serverTariffPrice.EnergyTariffScheduleType,
                                    serverTariffPrice.ActivePower);

                                clientCurrentTariff.AddEnergyTariffPrice(clientPrice);
                            }

                            clientPrice.CopyMappedObjectProperties<EnergyTariffPrice, EnergyTariffPrice>(serverTariffPrice);
                        }

                        clientScope.SaveOrUpdate(clientCurrentTariff);
                    }
                }

                // Clearing the server scope before committing affects only the server side; the
                // commit below persists every tariff saved through the client scope.
                serverScope.Clear();
                clientScope.CommitWithoutClose();
            }
        }

        /// <summary>
        /// Gives the client reach a new CrossSection built from the server's type and three
        /// geometry values, instead of assigning the server's CrossSection object, then copies
        /// length and maximum flow.
        /// </summary>
        static void copyChannelReachProperties(ChannelReach serverChannelReach, ChannelReach clientChannelReach)
        {
          
            var crossSection = new CrossSection();
            crossSection.CrossSectionType = serverChannelReach.CrossSection.CrossSectionType;
            crossSection.Geometry1 = serverChannelReach.CrossSection.Geometry1;
            crossSection.Geometry2 = serverChannelReach.CrossSection.Geometry2;
            crossSection.Geometry3 = serverChannelReach.CrossSection.Geometry3;

            clientChannelReach.CrossSection = crossSection;
            clientChannelReach.Length = serverChannelReach.Length;
            clientChannelReach.MaximumFlow = serverChannelReach.MaximumFlow;
        }

        /// <summary>
        /// Copies only the channel type, default open/closing time and water loss coefficient;
        /// other channel fields keep their client values.
        /// </summary>
        static void copyChannelProperties(Channel serverChannel, Channel clientChannel)
        {
            clientChannel.ChannelType = serverChannel.ChannelType;
            clientChannel.DefaultOpenClosingTime = serverChannel.DefaultOpenClosingTime;
            clientChannel.WaterLossCoeficient = serverChannel.WaterLossCoeficient;
        }

        /// <summary>
        /// Copies the reservoir's levels, description, flags and MonitoringStationID value; fields
        /// not listed keep their client values.
        /// </summary>
        static void copyReservoirProperties(ValleyDamedReservoir serverReservoir, ValleyDamedReservoir clientReservoir)
        {
            clientReservoir.CalculateLevel = serverReservoir.CalculateLevel;
            clientReservoir.Description = serverReservoir.Description;
            clientReservoir.FullStorgeLevel = serverReservoir.FullStorgeLevel;
            clientReservoir.MaximumFloodLevel = serverReservoir.MaximumFloodLevel;
            clientReservoir.MinimumExplorationLevel = serverReservoir.MinimumExplorationLevel;
            clientReservoir.MonitoringStationID = serverReservoir.MonitoringStationID;
            clientReservoir.ImposedLevel = serverReservoir.ImposedLevel;
            clientReservoir.IsExternalReforce = serverReservoir.IsExternalReforce;
            clientReservoir.InitialWaterLevel = serverReservoir.InitialWaterLevel;
        }

        /// <summary>
        /// Copies identity, ordering and geometry fields of a structure; the Geometry object is
        /// assigned by reference.
        /// </summary>
        static void copyWaterStructureProperties(WaterStructure serverStructure, WaterStructure clientStructure)
        {
            clientStructure.Name = serverStructure.Name;
            clientStructure.Description = serverStructure.Description;
            clientStructure.ElementId = serverStructure.ElementId;
            clientStructure.ElementOrder = serverStructure.ElementOrder;
            clientStructure.ExternalID = serverStructure.ExternalID;
            clientStructure.Geometry = serverStructure.Geometry;
        }

        /// <summary>
        /// Copies only MaximumVolume.
        /// </summary>
        static void copyWaterContainerProperties(WaterContainer serverContainer, WaterContainer clientContainer)
        {
            clientContainer.MaximumVolume = serverContainer.MaximumVolume;
        }
    }
}
