/*
 * Copies flow-control structures from a named server database into the default client database,
 * holding both session scopes open for the whole run. Manual gates, pumping stations with their
 * pumps, and power plants with their turbines are each matched to client rows by a key. Each one
 * is then either created and attached to the client's first subsystem, or overwritten through
 * CopyMappedObjectProperties. After the server session is cleared and the client session flushed,
 * connectors read from the client are relinked to client containers by name, using the From and To
 * names of the same-named connector read from the server. A connector whose ends cannot be
 * resolved aborts the sync with an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Utils.DAL;
using PT.FrameworkIntegration.DAL;
using Common.Logging;

namespace CalviNor.HydraulicStructures.Business
{
    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        /// Writes only through the client scope, and nothing is removed from the client when it is
        /// missing on the server. Requires the client to hold at least one subsystem, and each
        /// client connector name to exist exactly once on the server.
        /// </summary>
        public static void SyncronizeFlowControlStrutures(string namedConnection)
        {
            // Both scopes are disposed when the method exits, including when the connector check
            // throws.
            using (var serverScope = BDManagerBaseClass.Instance.NewNamedISessionScope(namedConnection, false))
                
            using (var clientScope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {

                IHydraulicStructuresDAL serverDal = new HydraulicStructuresDAL(serverScope);
                IHydraulicStructuresDAL clientDal = new HydraulicStructuresDAL(clientScope);

                // Every newly created gate, station, pump, plant and turbine is assigned this
                // first subsystem; existing client objects are not reassigned here.
                var subSystem = clientDal.SubSystem.GetAll()[0];

                IList<ManualGate> serverGates = serverDal.ManualGate.GetAll();
                IList<ManualGate> clientGates = clientDal.ManualGate.GetAll();

                foreach (ManualGate serverGate in serverGates)
                {
                    // SingleOrDefault throws if the client holds two gates with the same
                    // WaterStructureId, so duplicates stop the sync rather than being merged.
                    ManualGate clientGate = clientGates.SingleOrDefault(g => g.WaterStructureId == serverGate.WaterStructureId);

                    if (clientGate == null)
                    {
                        clientGate = new ManualGate();
                        clientGate.CopyMappedObjectProperties(serverGate);
                        clientGate.SubSystem = subSystem;
                        clientScope.Save(clientGate);
                    }
                    else
                    {
                        clientGate.CopyMappedObjectProperties(serverGate);
                        clientScope.SaveOrUpdate(clientGate);
                    }

                }

                IList<PumpingStation> serverPumpingStations = serverDal.PumpingStation.GetAll();
                IList<PumpingStation> clientPumpingStations = clientDal.PumpingStation.GetAll();

                foreach (PumpingStation serverStation in serverPumpingStations)
                {
                    PumpingStation clientStation =
                        clientPumpingStations.SingleOrDefault(g => g.WaterStructureId == serverStation.WaterStructureId);

                    if (clientStation == null)
                    {
                        clientStation = new PumpingStation();
                        clientStation.CopyMappedObjectProperties(serverStation);
                        clientStation.SubSystem = subSystem;

                        // Child pumps are rebuilt as new objects tied to the client subsystem and
                        // attached through AddPump before the station is saved.
                        foreach (var pump in serverStation.Pumps)
                        {
                            Pump newPump = new Pump();
                            newPump.CopyMappedObjectProperties(pump);
                            newPump.SubSystem = subSystem;
                            clientStation.AddPump(newPump);
                        }
                        
                        clientScope.SaveOrUpdate(clientStation);
                    }
                    else
                    {
                        clientStation.CopyMappedObjectProperties(serverStation);

                        foreach (var serverPump in serverStation.Pumps)
                        {
                            // Pumps inside an existing station are matched by PowerPlantId. A
                            // server pump with no match is added, while client pumps absent on the
                            // server stay attached.
                            Pump clientPump = clientStation.Pumps.SingleOrDefault(p => p.PowerPlantId == serverPump.PowerPlantId);

                            if (clientPump == null)
                            {
                                clientPump = new Pump();
                                clientPump.CopyMappedObjectProperties(serverPump);
                                clientPump.SubSystem = subSystem;
                                clientStation.AddPump(clientPump);
                            }
                            else
                            {
                                clientPump.CopyMappedObjectProperties(serverPump);
                            }
                        }

                        clientScope.SaveOrUpdate(clientStation);
                    }

                }

                IList<PowerPlant> serverPowerPlants = serverDal.PowerPlant.GetAll();
                IList<PowerPlant> clientPowerPlants = clientDal.PowerPlant.GetAll();

                foreach (PowerPlant serverPlant in serverPowerPlants)
                {
                    PowerPlant clientPlant =
                        clientPowerPlants.SingleOrDefault(g => g.WaterStructureId == serverPlant.WaterStructureId);

                    if (clientPlant == null)
                    {
                        clientPlant = new PowerPlant();
                        clientPlant.CopyMappedObjectProperties(serverPlant);
                        clientPlant.SubSystem = subSystem;
                        
                        foreach (var turbine in serverPlant.Turbines)
                        {
                            Turbine newTurbine = new Turbine();
                            newTurbine.CopyMappedObjectProperties(turbine);
                            newTurbine.SubSystem = subSystem;
                            clientPlant.AddTurbine(newTurbine);
                        }

                        clientScope.SaveOrUpdate(clientPlant);
                    }
                    else
                    {
                        clientPlant.CopyMappedObjectProperties(serverPlant);

                        foreach (var serverTurbine in serverPlant.Turbines)
                        {
                            // Turbines are matched by Id rather than a structure key. For example,
                            // a server turbine with Id 7 updates client turbine 7; if none exists,
                            // a new turbine is appended.
                            Turbine clientTurbine = clientPlant.Turbines.SingleOrDefault(t => t.Id == serverTurbine.Id);

                            if (clientTurbine == null)
                            {
                                clientTurbine = new Turbine();
                                clientTurbine.CopyMappedObjectProperties(serverTurbine);
                                clientTurbine.SubSystem = subSystem;
                                clientPlant.AddTurbine(clientTurbine);
                            }
                            else
                            {
                                clientTurbine.CopyMappedObjectProperties(serverTurbine);
                            }
                        }

                        clientScope.SaveOrUpdate(clientPlant);
                    }

                }

                // Clearing the server session detaches its loaded objects, and flushing the client
                // session writes all pending saves before the connector queries below run.
                serverScope.Clear();
                clientScope.Flush();

                // The iterated list is loaded through the client DAL and the lookup list through
                // the server DAL. Each loop variable clientConnector is therefore a client entity,
                // and serverConnector is its server counterpart.
                IList<WaterObjectConnector> serverConnectors = clientDal.WaterObjectConnector.GetAll();
                IList<WaterObjectConnector> clientConnectors = serverDal.WaterObjectConnector.GetAll();
                IList<WaterContainer> clientContainers = clientDal.WaterContainer.GetAll();

                foreach (WaterObjectConnector clientConnector in serverConnectors)
                {
                    // Single throws when the server has no connector or several connectors with
                    // this name, which ends the sync before any further relinking.
                    var serverConnector = clientConnectors.Single(c => c.Name == clientConnector.Name);

                    // Ends are resolved by name among client containers. A server connector from
                    // container "A" to "B" is pointed at the client containers named "A" and "B";
                    // SingleOrDefault yields null when a name is absent.
                    clientConnector.From = clientContainers.SingleOrDefault(c => c.Name == serverConnector.From.Name);
                    clientConnector.To = clientContainers.SingleOrDefault(c => c.Name == serverConnector.To.Name);

                    // A null end means the server refers to a container the client lacks. The
                    // connector name is logged, and the InvalidDataException propagates out of
                    // both using blocks.
                    if (clientConnector.From == null || clientConnector.To == null)
                    {
                        logger.Error("Connector with invalid connection" + clientConnector.Name);
                        throw new InvalidDataException("Error during syncronization process!");
                    }
                    else
                    {
                        // Update reattaches the relinked connector to the client scope; no flush
                        // follows it in this method.
                        clientScope.Update(clientConnector);
                    }
                }
            }
        }
    }
}
