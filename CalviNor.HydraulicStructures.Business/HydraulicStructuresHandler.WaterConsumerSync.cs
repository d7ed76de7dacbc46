/*
 * Copies water-consumer data from the database behind a named connection into the default client
 * database, matching rows by Name rather than by key. Generic water consumers are copied first,
 * then irrigation sections with up to two levels of sub-units, saving new or updated rows through
 * the client session. After a flush, each consumer's Source is resolved against client-side water
 * containers by name, first for generic consumers and then for water-supply units. A missing
 * container raises InvalidDataException. Both sessions are created and disposed inside the method.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using CalviNor.Utils.DAL;

using Common.Logging;

using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        /// Water containers are not copied here; they must already exist in the client database
        /// under the same names as on the server, or the Source pass throws. Client rows that the
        /// server lacks are left in place, since nothing in this method deletes.
        /// </summary>
        public static void SyncronizeWaterConsumer(String namedConnection)
        {
            // The server session outlives the client session, so Clear at the end runs only after
            // all client work is done.
            using (ISessionScope session = BDManagerBaseClass.Instance.NewNamedISessionScope(namedConnection, false))
            {
                using (ISessionScope clientDBSession = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    IHydraulicStructuresDAL dal = new HydraulicStructuresDAL(session);
                    IHydraulicStructuresDAL clientDBDal = new HydraulicStructuresDAL(clientDBSession);

                    IList<GenericWaterConsumer> serverConsumers = dal.GenericWaterConsume.GetAll();
                    IList<GenericWaterConsumer> clientConsumers = clientDBDal.GenericWaterConsume.GetAll();
                    // Generic water consumers
                    foreach (var serverConsumer in serverConsumers)
                    {
                        // SingleOrDefault throws InvalidOperationException if the client already
                        // holds two consumers with this name. A missing consumer is created and
                        // saved as new, and an existing one is overwritten and saved again.
                        var clientConsumer = clientConsumers.SingleOrDefault(c => c.Name == serverConsumer.Name);
                        if (clientConsumer == null)
                        {
                            clientConsumer = new GenericWaterConsumer();
                            clientConsumer.CopyMappedObjectProperties(serverConsumer);
                            clientDBSession.Save(clientConsumer);
                        }
                        else
                        {
                            clientConsumer.CopyMappedObjectProperties(serverConsumer);
                            clientDBSession.SaveOrUpdate(clientConsumer);
                        }
                    } // End of loop "foreach (var serverConsumer in serverConsumers)"

                    int sectionsCount = 0;
                    // Irrigation sections
                    IList<IrrigationUnit> serverBlocks = dal.IrrigationUnit.
                                                GetByType(IrrigationUnit.IrrigationUnitTypes.IrrigationSection);
                    IList<IrrigationUnit> clientBlocks = clientDBDal.IrrigationUnit.
                                                GetByType(IrrigationUnit.IrrigationUnitTypes.IrrigationSection);
                    foreach (var serverBlock in serverBlocks)
                    {
                        // Sections are matched by Name only, so a renamed section on the server
                        // arrives as a new client section and the old one stays.
                        var clientBlcok = clientBlocks.SingleOrDefault(b => b.Name == serverBlock.Name);
                        if (clientBlcok == null)
                        {
                            // For a section the client lacks, the tree is built fresh: each server
                            // sub-unit and each of its own sub-units is copied into new objects
                            // and attached with AddSubUnit. Levels deeper than that are not
                            // walked.
                            clientBlcok = new IrrigationUnit();
                            clientBlcok.CopyMappedObjectProperties(serverBlock);

                            foreach (var serverSubBlock in serverBlock.SubUnits)
                            {
                                IrrigationUnit clientSubBlock = new IrrigationUnit();
                                clientSubBlock.CopyMappedObjectProperties(serverSubBlock);
                                clientBlcok.AddSubUnit(clientSubBlock);

                                foreach (var serverSubBlock1 in serverSubBlock.SubUnits)
                                {
                                    var serverSubBlock2 = serverSubBlock1;
                                    IrrigationUnit clientSubBlock1 = new IrrigationUnit();
                                    clientSubBlock1.CopyMappedObjectProperties(serverSubBlock2);
                                    clientSubBlock.AddSubUnit(clientSubBlock1);

                                    sectionsCount++;
                                }
                            }
                        }
                        else
                        {
                            // For an existing section, its properties are overwritten and its
                            // children are then merged by Name, level by level. Example: server
                            // sub-unit A1 has portions p1 and p2, and client A1 has only p1; p1 is
                            // overwritten, p2 is added, and any client-only portion stays
                            // untouched.
                            clientBlcok.CopyMappedObjectProperties(serverBlock);

                            foreach (var serverSubBlock in serverBlock.SubUnits)
                            {
                                var clientSubBlock =
                                    clientBlcok.SubUnits.SingleOrDefault(s => s.Name == serverSubBlock.Name);
                                if (clientSubBlock == null)
                                {
                                    clientSubBlock = new IrrigationUnit();
                                    clientSubBlock.CopyMappedObjectProperties(serverSubBlock);
                                    clientBlcok.AddSubUnit(clientSubBlock);

                                    foreach (var serverSubBlock2 in serverSubBlock.SubUnits)
                                    {
                                        IrrigationUnit clientSubBlock2 = new IrrigationUnit();
                                        clientSubBlock2.CopyMappedObjectProperties(serverSubBlock2);
                                        clientSubBlock.AddSubUnit(clientSubBlock2);
                                    }
                                }
                                else
                                {
                                    clientSubBlock.CopyMappedObjectProperties(serverSubBlock);

                                    foreach (var serverPortion in serverSubBlock.SubUnits)
                                    {
                                        var clientPortion =
                                            clientSubBlock.SubUnits.SingleOrDefault(p => p.Name == serverPortion.Name);
                                        if (clientPortion == null)
                                        {
                                            clientPortion = new IrrigationUnit();
                                            clientPortion.CopyMappedObjectProperties(serverPortion);
                                            clientSubBlock.AddSubUnit(clientPortion);
                                        }
                                        else
                                        {
                                            clientPortion.CopyMappedObjectProperties(serverPortion);
                                        }
                                    } // End of loop "foreach (var serverPortion in serverSubBlock.SubUnits)"
                                }
                            } // End of loop "foreach (var serverSubBlock in serverBlock.SubUnits)"
                        }

                        // Only the top-level section is handed to the session here; new and
                        // changed sub-units are reachable only through its SubUnits.
                        clientDBSession.SaveOrUpdate(clientBlcok);
                    }
                    // Writes the pending saves to the client database so the reads below see the
                    // consumers and sections inserted above.
                    clientDBSession.Flush();
                    IList<WaterContainer> watterContainers = clientDBDal.WaterContainer.GetAll();
                    // Re-queries the client instead of reusing clientConsumers, so newly inserted
                    // consumers are included. Single throws if a client consumer has no server
                    // counterpart with the same name, or has more than one, and that aborts the
                    // whole sync.
                    foreach (var clientConsumer in clientDBDal.GenericWaterConsume.GetAll())
                    {
                        var serverConsumer = serverConsumers.Single(c => c.Name == clientConsumer.Name);
                        // The Source copied from the server is replaced by the client container
                        // with the same name, so the link points at a client-side row.
                        clientConsumer.Source = watterContainers.SingleOrDefault(wc => wc.Name == serverConsumer.Source.Name);
                        if (clientConsumer.Source == null)
                        {
                            logger.Error("Water consumer without source: " + serverConsumer.Name);
                            throw new InvalidDataException("Error during syncronization process!");
                        }

                        clientDBSession.Update(clientConsumer);
                    }

                    // Channels and Tubes
                    serverBlocks = dal.IrrigationUnit.
                                                GetByType(IrrigationUnit.IrrigationUnitTypes.WaterSupply);
                    clientBlocks = clientDBDal.IrrigationUnit.
                                                GetByType(IrrigationUnit.IrrigationUnitTypes.WaterSupply);

                    // Iterates the client units and looks up each server unit. Client units with
                    // no server match, or whose server unit has no Source, fail the
                    // null-conditional test below and are left unchanged.
                    foreach (var clientConsumer in clientBlocks)
                    {
                        var serverConsumer = serverBlocks.SingleOrDefault(b => b.Name == clientConsumer.Name);
                        if (serverConsumer?.Source != null)
                        {
                            // As with generic consumers, the container is found by name among
                            // client containers; duplicates there make SingleOrDefault throw.
                            clientConsumer.Source = watterContainers.SingleOrDefault(wc => wc.Name == serverConsumer.Source.Name);
                            if (clientConsumer.Source == null)
                            {
                                logger.Error("Irrigation water consumer without source: " + serverConsumer.Name);
                                throw new InvalidDataException("Error during syncronization process!");
                            }

                            clientDBSession.Update(clientConsumer);
                        }
                    }
                } // End of using clientDBSession

                // Detaches everything loaded through the server session before that session is
                // disposed.
                session.Clear();
            }
        } // End of method "SyncronizeWaterConsumer"
    } // End of class "HydraulicStructuresHandler"
} // End of namespace "CalviNor.HydraulicStructures.Business"
