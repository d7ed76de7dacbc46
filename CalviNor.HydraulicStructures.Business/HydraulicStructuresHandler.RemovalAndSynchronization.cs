/*
 * Deciding whether a channel may be removed, deleting a reservoir together with its level
 * monitoring station, building the level test conditions for a reservoir, and running a staged
 * database synchronization. The removal check and the reservoir deletion work inside a session
 * scope supplied by the caller. The synchronization opens its own scope only for the optional
 * cleaning step. It then calls the per-entity synchronizers in a fixed order, passing each the
 * named connection. Between stages it checks a cancellation token and reports progress as a
 * percentage with a message.
 */
namespace CalviNor.HydraulicStructures.Business
{
    using CalviNor.HydraulicStructures.DAL;
    using CalviNor.HydraulicStructures.Domain;
    using System.Collections.Generic;
    using System.Linq;
    using global::Common.Logging;
    using EnvironmentalMonitoring.Business;
    using CalviNor.Utils.DAL;
    using global::PT.FrameworkIntegration.DAL;
    using CalviNor.Models.Base;
    using CalviNor.Shared.DAL;
    using Shared.Domain;
    using CalviNor.LogicalTests.Domain;
    using System;
    using System.Threading;
    using PT.FrameworkIntegration;

    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        /// Verify if a Channel can be removed from the data base
        /// </summary>
        /// <param name="scope">A database transaction scope</param>
        /// <param name="channel">Channel to test</param>
        /// <param name="errorMessage">If the result if false this parameter contains a message explaining why</param>
        /// <returns>True if the channel can be removed</returns>
        public static bool CanRemoveChannelFromDB(ISessionScope scope, Channel channel, out string errorMessage)
        {
            // The DAL is built on the caller's scope, so the queries below run in that session and
            // see its current state.
            IHydraulicStructuresDAL LocalHydraulicStructuresDAL = new HydraulicStructuresDAL(scope);
            errorMessage = string.Empty;
            // A channel with no reaches gives an empty ID array, so the first two checks can never
            // match and only the inlet/outlet check below remains.
            long[] reachIDs = channel.Reaches.Select(r => r.ID).ToArray();

            // Consumers with a null Source are skipped before their ID is read, and any consumer
            // fed by one of this channel's reaches blocks removal.
            if (LocalHydraulicStructuresDAL.WaterConsumer.GetAllQueryable().Any(x => x.Source != null && reachIDs.Contains(x.Source.ID)))
            {
                errorMessage = "It's not possible to remove this channel.\nFirst deassociate/remove all water consumers";
                return false;
            }

            // A connector attached to any reach at either end blocks removal.
            if (LocalHydraulicStructuresDAL.WaterObjectConnector.GetAllQueryable().Any(x => reachIDs.Contains(x.From.ID) || reachIDs.Contains(x.To.ID)))
            {
                errorMessage = "It's not possible to remove this channel.\nFirst remove all associated flow control structures!";
                return false;
            }

            // This only matches a connector running from the channel's inlet container to its
            // outlet container in that direction, not the reverse.
            if (LocalHydraulicStructuresDAL.WaterObjectConnector.GetAllQueryable().Any(x => x.From.ID == channel.InletContainer.ID && x.To.ID == channel.OutletContainer.ID))
            {
                errorMessage = "It's not possible to remove this channel.\nFirst deassociate/remove all flow control structures";
                return false;
            }
            // Reached only when none of the three checks found a reference; nothing is deleted
            // here, so the caller removes the channel separately.
            return true;
        }

        /// <summary>
        /// Deletes the reservoir's monitoring station first and then the reservoir, both through
        /// the given scope; no reference check like CanRemoveChannelFromDB is made here.
        /// </summary>
        public static void RemoveReservoirFromDB(ISessionScope scope, ValleyDamedReservoir valleyDamedReservoir)
        {
            ISharedDAL LocalISharedDAL = new SharedDAL(scope);

            // The level station is found by the reservoir name together with the
            // WaterStructure type, so a rename that leaves the station out of step means it
            // is not found here.
            MonitoringStation Station = LocalISharedDAL.MonitoringStation.GetByNameAndType(valleyDamedReservoir.Name, MonitoringStation.MonitoringStationTypes.WaterStructure);
            scope.Delete(Station);

            scope.Delete(valleyDamedReservoir);

        }

        /// <summary>
        /// Create tests for a reservoir with percentages of usable volume (100%, 80%, 60%, 40%, 20% and 0%)
        /// </summary>
        /// <param name="valleyDamedReservoir">The valled damed reservoir used to create the tests</param>
        /// <param name="subSystem">The sub system the tests are added to</param>
        /// <param name="allwaterContainerTests">The list that receives the created tests</param>
        public static void CreateWaterLevelInWaterContainerTests(ValleyDamedReservoir valleyDamedReservoir, SubSystem subSystem, IList<WaterLevelInWaterContainer> allwaterContainerTests)
        {
            // The 100% level is the full storage level taken directly, not computed from the
            // percentage method, and is not rounded like the others.
            double fullStorageLevel = valleyDamedReservoir.FullStorgeLevel;
            // Levels are rounded to three decimals, e.g. 123.45678 becomes 123.457, so each test
            // threshold and its name stay consistent.
            double perc80Level = Math.Round(valleyDamedReservoir.GetLevelFromPercentageOfUsableVolume(80.0d), 3);
            double perc60Level = Math.Round(valleyDamedReservoir.GetLevelFromPercentageOfUsableVolume(60.0d), 3);
            double perc40Level = Math.Round(valleyDamedReservoir.GetLevelFromPercentageOfUsableVolume(40.0d), 3);
            double perc20Level = Math.Round(valleyDamedReservoir.GetLevelFromPercentageOfUsableVolume(20.0d), 3);
            double perc0Level = Math.Round(valleyDamedReservoir.GetLevelFromPercentageOfUsableVolume(0.0d), 3);

            // The keys are display labels used only in the test names; Add throws on a duplicate
            // key, so each label must stay distinct.
            Dictionary<string, double> percentageToLevel = new Dictionary<string, double>();
            percentageToLevel.Add("100%", fullStorageLevel);
            percentageToLevel.Add("80%", perc80Level);
            percentageToLevel.Add("60%", perc60Level);
            percentageToLevel.Add("40%", perc40Level);
            percentageToLevel.Add("20%", perc20Level);
            percentageToLevel.Add("0%", perc0Level);

            // Every level gives one MoreThan and one LessThan condition, so six levels produce
            // twelve tests, each added to both the subsystem and the list.
            foreach (KeyValuePair<string, double> p in percentageToLevel)
            {
                WaterLevelInWaterContainer moreThan = new WaterLevelInWaterContainer();
                moreThan.WaterContainerName = valleyDamedReservoir.Name;
                moreThan.WaterContainer = valleyDamedReservoir;
                moreThan.RelationType = WaterLevelInWaterContainer.RelationTypes.MoreThan;
                moreThan.WaterLevel = p.Value;
                // For a reservoir named R1 at the 80% entry this yields "Nível > 80% volume útil
                // in R1".
                moreThan.Name = "Nível > " + p.Key + " volume útil in " + valleyDamedReservoir.Name;
                AddConditionToSubSystem(moreThan, subSystem);
                allwaterContainerTests.Add(moreThan);

                WaterLevelInWaterContainer lessThan = new WaterLevelInWaterContainer();
                lessThan.WaterContainerName = valleyDamedReservoir.Name;
                lessThan.WaterContainer = valleyDamedReservoir;
                lessThan.RelationType = WaterLevelInWaterContainer.RelationTypes.LessThan;
                lessThan.WaterLevel = p.Value;
                lessThan.Name = "Nível < " + p.Key + " volume útil in " + valleyDamedReservoir.Name;
                AddConditionToSubSystem(lessThan, subSystem);
                allwaterContainerTests.Add(lessThan);
            }
        }

        /// <summary>
        /// Syncronize the remote database with the current local database
        /// </summary>
        /// <param name="syncronizeTopology">Synchronize the system topology (Scenario Business Entities)</param>
        /// <param name="syncronizeIrrigationUnits">Synchronize irrigation syncronization</param>
        /// <param name="clearAreas">Clear cultivated areas before synchronize</param>
        /// <param name="progress">Object to report progress in percentage</param>
        /// <param name="cts">Cancellation token, allows operation cancel</param>
        public static void SynchronizeDataBases(bool syncronizeTopology, bool syncronizeIrrigationUnits, bool clearAreas, IProgress<Tuple<int, string>> progress, CancellationToken cts, string namedConnection)
        {
            // Cancellation is checked before any deletion, so a token that is already cancelled
            // leaves the database untouched.
            cts.ThrowIfCancellationRequested();
            if (clearAreas)
            {
                progress.Report(new Tuple<int, string>(1, "Cleaning Areas:"));
                // The cleaning scope comes from BDManagerBaseClass.Instance rather than from
                // namedConnection.
                using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    IHydraulicStructuresDAL hSTDAL = new HydraulicStructuresDAL(scope);
                    ISharedDAL sharedDAL = new SharedDAL(scope);

                    #region Cleaning irrigation blocks

                    // Each group of entities is loaded, deleted and flushed before the next group
                    // is queried, so pending deletes reach the database in the order cultivated
                    // areas, blocks, water needs, time series, crops, crop groups.
                    IList<CalviNor.HydraulicStructures.Domain.CultivatedArea> allCultivatedAreas = hSTDAL.CultivatedArea.GetAll();
                    logger.Info("Deleting Cultivated areas: " + allCultivatedAreas.Count);
                    for (int i = 0; i < allCultivatedAreas.Count; i++)
                    {
                        scope.Delete(allCultivatedAreas[i]);
                    }
                    scope.Flush();

                    // Only units of type Block are removed, and the scope is flushed after every
                    // single deletion instead of once per group.
                    IList<IrrigationUnit> irrigationUnits = hSTDAL.IrrigationUnit.GetByType(IrrigationUnit.IrrigationUnitTypes.Block);
                    logger.Info("Deleting Irrigation Blocks: " + irrigationUnits.Count);
                    for (int i = 0; i < irrigationUnits.Count; i++)
                    {
                        scope.Delete(irrigationUnits[i]);
                        scope.Flush();
                    }

                    IList<CalviNor.HydraulicStructures.Domain.WaterNeeds> waterNeeds = hSTDAL.WaterNeeds.GetAll();
                    logger.Info("Deleting Water Needs: " + waterNeeds.Count);
                    for (int i = 0; i < waterNeeds.Count; i++)
                    {
                        scope.Delete(waterNeeds[i]);
                    }
                    scope.Flush();

                    // Only time series for the parameter named "Plant Water Needs" are deleted;
                    // other time series are kept.
                    CalviNor.Shared.Domain.Parameter waterNeedsParameter = sharedDAL.Parameter.GetByName("Plant Water Needs");
                    IList<CalviNor.Shared.Domain.TimeSeries> allTimeSeries = sharedDAL.TimeSeries.GetByParameter(waterNeedsParameter);
                    logger.Info("Deleting Time Series: " + allTimeSeries.Count);
                    for (int i = 0; i < allTimeSeries.Count; i++)
                    {
                        scope.Delete(allTimeSeries[i]);
                    }
                    scope.Flush();

                    IList<CalviNor.HydraulicStructures.Domain.Crop> allCrops = hSTDAL.Crop.GetAll();
                    logger.Info("Deleting Crops: " + allCrops.Count);
                    for (int i = 0; i < allCrops.Count; i++)
                    {
                        scope.Delete(allCrops[i]);
                    }
                    scope.Flush();

                    IList<CalviNor.HydraulicStructures.Domain.CropGroup> allCropGroups = hSTDAL.CropGroup.GetAll();
                    logger.Info("Deleting Crop Groups: " + allCropGroups.Count);
                    for (int i = 0; i < allCropGroups.Count; i++)
                    {
                        scope.Delete(allCropGroups[i]);
                    }
                    scope.Flush();
                    #endregion
                }
                // The cleaning step reports 1 and 9; when clearAreas is false progress starts at
                // 10.
                progress.Report(new Tuple<int, string>(9, "\tOK\n"));
            }

            cts.ThrowIfCancellationRequested();
            progress.Report(new Tuple<int, string>(10, "Synchronizing Monitoring Stations:"));
            // Monitoring stations are synchronized on every run whatever the flags, so progress
            // must not be null, since Report is called on it unconditionally here.
            SyncronizeMonitoringStations(namedConnection);
            progress.Report(new Tuple<int, string>(11, "\tOK\n"));

            // Topology stages run reservoirs, then channels, then flow control structures, each
            // with a cancellation check and a start/OK progress pair.
            if (syncronizeTopology)
            {
                #region Syncronization og Water Containers and Waypaths

                cts.ThrowIfCancellationRequested();
                progress.Report(new Tuple<int, string>(20, "Synchronizing Reservoirs:"));
                SyncronizeReservoirs(namedConnection);
                progress.Report(new Tuple<int, string>(21, "\tOK\n"));

                cts.ThrowIfCancellationRequested();
                progress.Report(new Tuple<int, string>(30, "Synchronizing Channels:"));
                SyncronizeChannels(namedConnection);
                progress.Report(new Tuple<int, string>(31, "\tOK\n"));

                cts.ThrowIfCancellationRequested();
                progress.Report(new Tuple<int, string>(40, "Synchronizing Flow Control Strutures:"));
                SyncronizeFlowControlStrutures(namedConnection);
                progress.Report(new Tuple<int, string>(41, "\tOK\n"));
                #endregion
            }

            #region Syncronization of Rate Periods
            cts.ThrowIfCancellationRequested();
            progress.Report(new Tuple<int, string>(50, "Synchronizing Energy Tariffs:"));
            // Energy tariffs are synchronized on every run, between the topology and irrigation
            // stages.
            SyncronizeEnergyTariffs(namedConnection);
            progress.Report(new Tuple<int, string>(51, "\tOK\n"));
            #endregion

            // Water consumers are synchronized before cultivated areas within this optional block.
            if (syncronizeIrrigationUnits)
            {
                #region Syncronization of all water consumers
                cts.ThrowIfCancellationRequested();
                progress.Report(new Tuple<int, string>(60, "Synchronizing Water Consumers:"));
                SyncronizeWaterConsumer(namedConnection);
                progress.Report(new Tuple<int, string>(61, "\tOK\n"));
                #endregion

                #region Syncronization of all irrigation blocks
                cts.ThrowIfCancellationRequested();
                progress.Report(new Tuple<int, string>(70, "Synchronizing Cultivated Areas:"));
                SyncronizeCultivatedArea(namedConnection);
                progress.Report(new Tuple<int, string>(71, "\tOK\n"));
                #endregion
            }

            // The cancellation token is checked between stages, so each started
            // stage runs to completion.
            cts.ThrowIfCancellationRequested();
            // The final 99 and 100 reports come whatever stages were skipped; with both sync flags
            // false and no cleaning the sequence is 10, 11, 50, 51, 99, 100.
            progress.Report(new Tuple<int, string>(99, "\tOK\n"));
            progress.Report(new Tuple<int, string>(100, "\n--- SYNCHRONIZATION COMPLETE ---"));
        }
    }
}
