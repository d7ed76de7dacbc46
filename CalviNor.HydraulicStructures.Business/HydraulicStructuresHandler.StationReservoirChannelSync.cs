/*
 * Copies monitoring stations with their time series, valley-dammed reservoirs with their
 * level-volume relations, and open channels with their reaches from the database behind a named
 * connection into the database of the default session. Each method opens both scopes, reads from
 * the named one and writes to the default one. Records are matched by Name: unmatched ones are
 * created, and matched ones are updated in place. Child collections of equal size are patched by
 * position; collections of different size are deleted, committed and rebuilt. Parameters,
 * scenarios, the subsystem and water containers are looked up by name in the client database
 * rather than copied across.
 */
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils.DAL;
using Common.Logging;
using PT.FrameworkIntegration.DAL;
using System.Data;
using System;
using System.IO;
using System.Linq;

namespace CalviNor.HydraulicStructures.Business
{
    /// <summary>
    /// Class designed to host all business methods regarding the HydraulicStructures module
    /// </summary>
    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        /// Syncronizes the monitoring stations and the values forn them between two database instances.
        /// </summary>
        /// <param name="namedConnection"></param>
        public static void SyncronizeMonitoringStations(string namedConnection)
        {
            // The named scope is the source (server) and the inner default session is the target
            // (client); the session is disposed before scope.Clear runs below.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewNamedISessionScope(namedConnection, false))
            {
                using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    ISharedDAL serverDAL = new SharedDAL(scope);
                    ISharedDAL clientDAL = new SharedDAL(session);

                    // Both station lists are loaded in full up front and matched in memory by
                    // Name, so two client stations sharing a name make SingleOrDefault below
                    // throw.
                    var allServerStations = serverDAL.MonitoringStation.GetAll();
                    var allStations = clientDAL.MonitoringStation.GetAll();

                    // Stations named "TORRENIA" on the server are never synchronised.
                    foreach (var serverStation in allServerStations.Where(x => x.Name != "TORRENIA"))
                    {
                        logger.Info("Synchronizing Monitoring Stations. Server Station: " + serverStation);
                        var station = allStations.SingleOrDefault(x => x.Name == serverStation.Name);

                        if (station == null)
                        {
                            // A new client station gets name, type and geometry through the
                            // constructor, then the remaining mapped properties from the server
                            // station.
                            station = new MonitoringStation(serverStation.Name, serverStation.StationType, serverStation.Geometry);
                            station.CopyMappedObjectProperties(serverStation);

                            foreach (var serverSeries in serverStation.TimeSeries)
                            {

                                var series = new TimeSeries();
                                series.CopyMappedObjectProperties(serverSeries);
                                // The parameter is resolved by name against the client database,
                                // so the new series references a client entity, not the server
                                // one.
                                series.Parameter = clientDAL.Parameter.GetByName(serverSeries.Parameter.Name);
                                if (serverSeries.SimulationScenario != null)
                                {
                                    // Single throws unless exactly one client scenario matches
                                    // both the server scenario's name and type.
                                    series.SimulationScenario = clientDAL.SimulationScenario.GetAllQueryable().Single(x => x.Name == serverSeries.SimulationScenario.Name && x.Type == serverSeries.SimulationScenario.Type);
                                }

                                // Only instant and value are taken from each server value; every
                                // client value is a fresh object.
                                foreach (TimeSeriesValue value in serverSeries.Values)
                                {
                                    series.AddSeriesValue(new TimeSeriesValue(value.Instant, value.Value));
                                }
                                station.AddTimeSeries(series);
                            }
                            // A new station is saved with the series attached above; nothing else
                            // is committed for it in this branch.
                            session.Save(station);
                        }
                        else
                        {
                            foreach (var serverSeries in serverStation.TimeSeries)
                            {
                                // A series matches on name, parameter name and, when the server
                                // series has a scenario, scenario name and type; a server series
                                // without scenario only matches a client series without one. Two
                                // matching client series make SingleOrDefault throw.
                                var series = serverSeries.SimulationScenario == null
                                             ? station.TimeSeries.SingleOrDefault(
                                                  x => x.Name == serverSeries.Name
                                                       && x.Parameter.Name == serverSeries.Parameter.Name
                                                       && x.SimulationScenario == null)
                                             : station.TimeSeries.SingleOrDefault(
                                                 x => x.Name == serverSeries.Name
                                                      && x.SimulationScenario != null
                                                      && x.Parameter.Name == serverSeries.Parameter.Name
                                                      && x.SimulationScenario.Name == serverSeries.SimulationScenario.Name &&
                                                      x.SimulationScenario.Type == serverSeries.SimulationScenario.Type);
                                if (series == null)
                                {
                                    // A missing series is built as in the new-station branch but
                                    // attached to the existing station; it starts with no values,
                                    // so it falls into the rebuild branch below unless the server
                                    // series is empty too.
                                    series = new TimeSeries();
                                    series.CopyMappedObjectProperties(serverSeries);
                                    series.Parameter = clientDAL.Parameter.GetByName(serverSeries.Parameter.Name);
                                    if (serverSeries.SimulationScenario != null)
                                    {
                                        series.SimulationScenario = clientDAL.SimulationScenario.GetAllQueryable().Single(x => x.Name == serverSeries.SimulationScenario.Name && x.Type == serverSeries.SimulationScenario.Type);
                                    }

                                    station.AddTimeSeries(series);
                                }

                                // With equal counts, values are compared pairwise by position,
                                // instants exactly and values within 1e-10. Example: client [(t1,
                                // 5.0), (t2, 6.0)] against server [(t1, 5.0), (t2, 6.5)]
                                // overwrites only index 1.
                                if (series.Values.Count == serverSeries.Values.Count)
                                {
                                    for (int i = 0; i < serverSeries.Values.Count; i++)
                                    {
                                        if (series.Values[i].Instant != serverSeries.Values[i].Instant || Math.Abs(series.Values[i].Value - serverSeries.Values[i].Value) > 1e-10)
                                        {
                                            series.Values[i].Instant = serverSeries.Values[i].Instant;
                                            series.Values[i].Value = serverSeries.Values[i].Value;
                                        }
                                    }
                                }
                                else
                                {
                                    // With different counts, every old value is deleted and the
                                    // collection cleared, and CommitWithoutClose runs before the
                                    // server values are re-added, so the deletions are committed
                                    // ahead of the new values.
                                    foreach (var oldValue in series.Values)
                                        session.Delete(oldValue);
                                    series.Values.Clear();
                                    session.CommitWithoutClose();
                                    foreach (TimeSeriesValue value in serverSeries.Values)
                                    {
                                        series.AddSeriesValue(new TimeSeriesValue(value.Instant, value.Value));
                                    }
                                }
                            }
                            // SaveOrUpdate covers both the positional edits and the rebuilt
                            // collections of this station.
                            session.SaveOrUpdate(station);
                        }
                    }
                }
                // Detaches everything loaded from the server once the client session has been
                // disposed.
                scope.Clear();
            }
        }

        /// <summary>
        /// Syncronizes the valleydamedreservoirs between two database instances.
        /// </summary>
        /// <param name="namedConnection"></param>
        public static void SyncronizeReservoirs(string namedConnection)
        {
            // Same pairing as for stations: scope reads the server and session writes the client;
            // the stacked usings dispose session first.
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewNamedISessionScope(namedConnection, false))
            using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var serverDAL = new HydraulicStructuresDAL(scope);
                var clientDAL = new HydraulicStructuresDAL(session);
                // The first client subsystem is assigned to every reservoir created below;
                // indexing fails if the client has no subsystem.
                var subsystem = clientDAL.SubSystem.GetAll()[0];

                var allServerReservoirs = serverDAL.ValleyDamedReservoir.GetAll();
                var allReservoirs = clientDAL.ValleyDamedReservoir.GetAll();

                foreach (var serverReservoir in allServerReservoirs)
                {
                    var reservoir = allReservoirs.SingleOrDefault(x => x.Name == serverReservoir.Name);

                    if (reservoir == null)
                    {
                        reservoir = new ValleyDamedReservoir();
                        reservoir.CopyMappedObjectProperties(serverReservoir);
                        reservoir.SubSystem = subsystem;
                        // The server reservoir's lazy relation collection is loaded through its
                        // own scope before it is iterated.
                        scope.InitializeLazyProperty(serverReservoir, "LevelVolumeRelations");
                        foreach (var levelVol in serverReservoir.LevelVolumeRelations)
                        {
                            reservoir.AddLevelVolumeRelations(new LevelVolumeRelation(levelVol.WaterLevel, levelVol.Volume,
                                                                                      levelVol.SurfaceArea));
                        }
                        session.Save(reservoir);
                    }
                    else
                    {
                        // Mapped properties of an existing reservoir are overwritten before its
                        // relations are compared.
                        reservoir.CopyMappedObjectProperties(serverReservoir);
                        if (reservoir.LevelVolumeRelations.Count == serverReservoir.LevelVolumeRelations.Count)
                        {
                            for (int i = 0; i < reservoir.LevelVolumeRelations.Count; i++)
                            {
                                // All three fields are compared exactly, with no tolerance, and
                                // all three are copied when any one differs.
                                if (reservoir.LevelVolumeRelations[i].Volume !=
                                    serverReservoir.LevelVolumeRelations[i].Volume
                                    || reservoir.LevelVolumeRelations[i].SurfaceArea !=
                                    serverReservoir.LevelVolumeRelations[i].SurfaceArea
                                    || reservoir.LevelVolumeRelations[i].WaterLevel !=
                                    serverReservoir.LevelVolumeRelations[i].WaterLevel)
                                {
                                    reservoir.LevelVolumeRelations[i].Volume =
                                        serverReservoir.LevelVolumeRelations[i].Volume;
                                    reservoir.LevelVolumeRelations[i].SurfaceArea =
                                        serverReservoir.LevelVolumeRelations[i].SurfaceArea;
                                    reservoir.LevelVolumeRelations[i].WaterLevel =
                                        serverReservoir.LevelVolumeRelations[i].WaterLevel;
                                }
                            }
                        }
                        else
                        {
                            // On a count mismatch the relations are deleted, cleared and
                            // committed, then rebuilt from the server and committed again after
                            // SaveOrUpdate.
                            foreach (var levelVol in reservoir.LevelVolumeRelations)
                                session.Delete(levelVol);
                            reservoir.LevelVolumeRelations.Clear();
                            session.CommitWithoutClose();
                            foreach (var levelVol in serverReservoir.LevelVolumeRelations)
                            {
                                reservoir.AddLevelVolumeRelations(new LevelVolumeRelation(levelVol.WaterLevel, levelVol.Volume,
                                                                                          levelVol.SurfaceArea));
                            }
                            // Only the rebuild branch calls SaveOrUpdate; positional edits rely on
                            // the Flush at the end.
                            session.SaveOrUpdate(reservoir);
                            session.CommitWithoutClose();
                        }
                    }
                }

                // Server objects are detached and pending client changes are flushed while both
                // scopes are still open.
                scope.Clear();
                session.Flush();
            }
        }

        /// <summary>
        /// Syncronizes the open channels between two database instances.
        /// </summary>
        /// <param name="namedConnection"></param>
        public static void SyncronizeChannels(string namedConnection)
        {
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewNamedISessionScope(namedConnection, false))
            using (ISessionScope session = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var serverDAL = new HydraulicStructuresDAL(scope);
                var clientDAL = new HydraulicStructuresDAL(session);
                // The first client subsystem is given to each new channel and to each of its
                // reaches; indexing fails if there is none.
                var subsystem = clientDAL.SubSystem.GetAll()[0];

                var allServerChannels = serverDAL.Channel.GetAll();
                var allChannels = clientDAL.Channel.GetAll();

                foreach (var serverChannel in allServerChannels)
                {
                    var channel = allChannels.SingleOrDefault(x => x.Name == serverChannel.Name);

                    if (channel == null)
                    {
                        channel = new Channel();
                        channel.SubSystem = subsystem;
                        channel.CopyMappedObjectProperties(serverChannel);
                        // The server channel's lazy reach collection is loaded through the server
                        // scope before it is read.
                        scope.InitializeLazyProperty(serverChannel, "Reaches");
                        foreach (var serverReach in serverChannel.Reaches)
                        {
                            var reach = new ChannelReach();
                            reach.SubSystem = subsystem;
                            reach.CopyMappedObjectProperties(serverReach);
                            // The server cross-section is copied into the CrossSection the new
                            // reach already holds, so a new ChannelReach must come with one.
                            reach.CrossSection.CopyMappedObjectProperties(serverReach.CrossSection);
                            channel.AddChannelReach(reach);
                        }
                        session.Save(channel);
                    }
                    else
                    {
                        channel.CopyMappedObjectProperties(serverChannel);

                        // Reaches are loaded again here because the existing-channel branch reads
                        // them the same way.
                        scope.InitializeLazyProperty(serverChannel, "Reaches");
                        //careful scope does not close until the end
                        //using is needed
                        foreach (var serverReach in serverChannel.Reaches)
                        {
                            // Single requires each server reach to exist on the client by name; a
                            // reach added on the server throws here, and client-only reaches are
                            // left as they are.
                            ChannelReach reach = channel.Reaches.Single(x => x.Name == serverReach.Name);
                            reach.CopyMappedObjectProperties(serverReach);
                            reach.CrossSection.CopyMappedObjectProperties(serverReach.CrossSection);
                        }
                        // The existing channel and its edited reaches are persisted together.
                        session.SaveOrUpdate(channel);
                    }
                }
                // The flush makes the channels created above visible to the second pass.
                scope.Clear();
                session.Flush();

                // The second pass runs over every client channel, those created above included.
                // Each one is linked to its inlet and outlet containers by the names used on the
                // server.
                var allWaterContainers = clientDAL.WaterContainer.GetAll();
                foreach (var clientChannel in clientDAL.Channel.GetAll())
                {
                    // Single throws for a client channel that has no server channel of the same
                    // name.
                    var serverChannel = allServerChannels.Single(x => x.Name == clientChannel.Name);
                    // Only empty links are filled; a client channel that already has an inlet
                    // keeps it even if the server names another container.
                    if (clientChannel.InletContainer == null)
                        clientChannel.InletContainer = allWaterContainers.SingleOrDefault(x => x.Name == serverChannel.InletContainer.Name);
                    if (clientChannel.OutletContainer == null)
                        clientChannel.OutletContainer = allWaterContainers.SingleOrDefault(x => x.Name == serverChannel.OutletContainer.Name);
                    // The link check runs after assignment, so a container name missing on the
                    // client stops the whole sync with an exception after logging the channel
                    // name.
                    if (clientChannel.InletContainer == null || clientChannel.OutletContainer == null)
                    {
                        logger.Error("Channel with invalid connection" + clientChannel.Name);
                        throw new InvalidDataException("Error during syncronization process!");
                    }
                }
            }
        }
    }
}
