/*
 * Builds and refreshes the operating rules of a hydraulic subsystem.
 * CreateDefaultOperatingConditions makes water-level tests for level-calculated reservoirs and
 * uses them as start and stop conditions for the gates and power-plant turbines between each
 * reservoir and its downstream structure. It also adds day-of-week tests and in-period and
 * out-of-period tariff tests, and combines level and tariff tests into start and stop conditions
 * for pumps that fill those reservoirs. Every test is registered in subSystem.LogicalTests through
 * AddConditionToSubSystem. UpdateOperatingConditions then runs for each simulated instant: it sets
 * each simple test's result, evaluates combinations afterwards, and recomputes the
 * external-reforcing flag on power plants and pumping stations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.Business;
using CalviNor.LogicalTests.Domain;

namespace CalviNor.HydraulicStructures.Business
{
    public static partial class HydraulicStructuresHandler
    {
        /// <summary>
        /// Must run before UpdateOperatingConditions, since that method only evaluates tests
        /// already in subSystem.LogicalTests. Lookups below use Single, which throws when a
        /// container has no test or more than one. Before the try block, such an exception escapes
        /// to the caller.
        /// </summary>
        public static void CreateDefaultOperatingConditions(SubSystem subSystem)
        {
            // Shared list filled by CreateWaterLevelInWaterContainerTests and searched by
            // WaterContainer for every gate, turbine and pump assignment below.
            var waterContainerTests = new List<WaterLevelInWaterContainer>();

            // create waterlevel in waterContainer test for every valley dammed reservoir
            foreach (ValleyDamedReservoir valleyDamedReservoir in subSystem.ValleyDamedReservoirsInSubSystem.Where(x => x.CalculateLevel))
            {
                CreateWaterLevelInWaterContainerTests(valleyDamedReservoir, subSystem, waterContainerTests);
            }

            // create operating conditions to reproduce current rules
            foreach (ValleyDamedReservoir valleyDamedReservoir in subSystem.ValleyDamedReservoirsInSubSystem.Where(x => x.CalculateLevel))
            {
                // FOR MANUAL-GATES
                // connecting to dam manualgate
                ManualGate manualGate = subSystem.ManualGatesInSubSystem.SingleOrDefault(mg => (mg.From == valleyDamedReservoir
                                                                                                 && mg.To == valleyDamedReservoir.DownStreamWaterStructure));
                // SingleOrDefault above yields null when no gate links this reservoir to its
                // downstream structure, and throws when more than one does.
                if (manualGate != null)
                {
                    // The gate stops on the reservoir's own level test and starts on the
                    // downstream structure's test, so the downstream structure must also have
                    // exactly one entry in waterContainerTests or Single throws here.
                    var stopWaterLevelInWaterContainer = waterContainerTests.Where(x => x.WaterContainer == valleyDamedReservoir).Single();
                    var startWaterLevelInWaterContainer = waterContainerTests.Where(x => x.WaterContainer == valleyDamedReservoir.DownStreamWaterStructure).Single();

                    manualGate.StartOperationCondition = startWaterLevelInWaterContainer;
                    manualGate.StopOperationCondition = stopWaterLevelInWaterContainer;

                    AddConditionToSubSystem(manualGate.StartOperationCondition, subSystem);
                    AddConditionToSubSystem(manualGate.StopOperationCondition, subSystem);
                }

                // FOR POWERPLANTS
                // connecting to power plant
                PowerPlant powerPlant = subSystem.PowerPlantsInSubSystem.SingleOrDefault(kpp => kpp.From == valleyDamedReservoir
                                                                                                && kpp.To == valleyDamedReservoir.DownStreamWaterStructure);
                // Turbines use the reverse pairing of the gate: they start on the reservoir's
                // level test and stop on the downstream structure's test.
                if (powerPlant != null)
                {
                    WaterLevelInWaterContainer turbineTest = waterContainerTests.Where(x => x.WaterContainer == valleyDamedReservoir.DownStreamWaterStructure).Single();
                    WaterLevelInWaterContainer ppTest = waterContainerTests.Where(x => x.WaterContainer == valleyDamedReservoir).Single();

                    AddConditionToSubSystem(ppTest, subSystem);
                    AddConditionToSubSystem(turbineTest, subSystem);

                    // foreach turbine in powerplant
                    foreach (Turbine turbine in powerPlant.Turbines)
                    {
                        // Every turbine of the plant shares the same two test instances, so one
                        // evaluation per instant drives all of them.
                        turbine.StartOperationCondition = ppTest;
                        turbine.StopOperationCondition = turbineTest;
                    }
                }
            }


            // FOR PUMPING STATIONS
            DayOfWeekTest sundayDay = new DayOfWeekTest { Name = "Sunday Day", DayOfWeek = DayOfWeekTypes.Sunday };
            // Each day-of-week test is registered so that UpdateOperatingConditions evaluates it
            // against currentInstant.
            AddConditionToSubSystem(sundayDay, subSystem);
            DayOfWeekTest saterdayDay = new DayOfWeekTest { Name = "Saturday Day", DayOfWeek = DayOfWeekTypes.Saturday };
            AddConditionToSubSystem(saterdayDay, subSystem);
            DayOfWeekTest weekDay = new DayOfWeekTest { Name = "Week Day", DayOfWeek = DayOfWeekTypes.Workday };
            AddConditionToSubSystem(weekDay, subSystem);

            // One group per tariff schedule type, so several schedules of the same type still
            // yield only one pair of tests.
            IEnumerable<IGrouping<EnergyTariffSchedule.EnergyTariffScheduleTypes, EnergyTariffSchedule>> dayTariffSchedule =
                subSystem.EnergyTariffSchedules.GroupBy(x => x.EnergyTariffScheduleType);
            var energyTariffTests = new List<EnergyTariffTest>();
            foreach (IGrouping<EnergyTariffSchedule.EnergyTariffScheduleTypes, EnergyTariffSchedule> dayTariffPair in dayTariffSchedule)
            {
                // Each type gets an inside-period test, true while that tariff is active, and an
                // outside-period test, true while any other tariff is active. Both carry the
                // type's description as EnergyTariffName, which is what UpdateOperatingConditions
                // compares against the active tariff name.
                var internalEnergyTariffTest = new EnergyTariffTest();
                internalEnergyTariffTest.EnergyTariffName = EnergyTariffSchedule.GetEnergyTariffScheduleTypeTypeDescription(dayTariffPair.Key);
                internalEnergyTariffTest.InsidePeriod = true;
                internalEnergyTariffTest.Name = "Dentro " + internalEnergyTariffTest.EnergyTariffName;
                energyTariffTests.Add(internalEnergyTariffTest);
                AddConditionToSubSystem(internalEnergyTariffTest, subSystem);

                var externalEnergyTariffTest = new EnergyTariffTest();
                externalEnergyTariffTest.EnergyTariffName = EnergyTariffSchedule.GetEnergyTariffScheduleTypeTypeDescription(dayTariffPair.Key);
                externalEnergyTariffTest.InsidePeriod = false;
                externalEnergyTariffTest.Name = "Fora " + internalEnergyTariffTest.EnergyTariffName;
                energyTariffTests.Add(externalEnergyTariffTest);
                AddConditionToSubSystem(externalEnergyTariffTest, subSystem);
            }

            // An exception in the pumping-station part is written to the console and ends the
            // loop. Stations not yet reached keep whatever pump conditions they had, and tests
            // already registered stay in LogicalTests.
            try
            {
                // Only stations that deliver into a level-calculated valley dammed reservoir get
                // conditions.
                foreach (PumpingStation pumpingStation in subSystem.PumpingStationsInSubSystem.Where(x => x.To is ValleyDamedReservoir
                                                                                                          && ((ValleyDamedReservoir)x.To).CalculateLevel))
                {
                    WaterContainer waterContainer = pumpingStation.To;
                    WaterLevelInWaterContainer actTest = waterContainerTests.Where(x => x.WaterContainer == waterContainer).Single();
                    WaterLevelInWaterContainer levelTest = waterContainerTests.Where(x => x.WaterContainer == waterContainer).Single();
                    WaterLevelInWaterContainer lowWaterLTest = waterContainerTests.Where(x => x.WaterContainer == waterContainer).Single();
                    WaterLevelInWaterContainer stopActTest = waterContainerTests.Where(x => x.WaterContainer == waterContainer).Single();
                    WaterLevelInWaterContainer lowActTest = waterContainerTests.Where(x => x.WaterContainer == waterContainer).Single();
                    WaterLevelInWaterContainer superLowActTest = waterContainerTests.Where(x => x.WaterContainer == waterContainer).Single();

                    // These lookups need exactly one tariff type described as "Vazio Normal" and
                    // one as "Super Vazio". Otherwise Single throws and the catch below ends the
                    // loop.
                    EnergyTariffTest normalTarrifTest = energyTariffTests.Where(et => et.InsidePeriod && et.EnergyTariffName == "Vazio Normal").Single();
                    EnergyTariffTest superLowTarrifTest = energyTariffTests.Where(et => et.InsidePeriod && et.EnergyTariffName == "Super Vazio").Single();
                    EnergyTariffTest nExtNormalTarrifTest = energyTariffTests.Where(et => et.InsidePeriod == false && et.EnergyTariffName == "Vazio Normal").Single();
                    EnergyTariffTest nExtSuperLowTarrifTest = energyTariffTests.Where(et => et.InsidePeriod == false && et.EnergyTariffName == "Super Vazio").Single();

                    // The start condition is actTest AND ((levelTest OR inside normal tariff) AND
                    // (lowWaterLTest OR inside super-low tariff)). Each combination is registered
                    // after its operands, so in LogicalTests the inner combinations come before
                    // the ones that use them.
                    var procLevels = new LogicalCombination(LogicalCombination.LogicalOperators.Or, levelTest, normalTarrifTest);
                    procLevels.Name = procLevels.FullTestString;
                    AddConditionToSubSystem(procLevels, subSystem);
                    var procLowLevels = new LogicalCombination(LogicalCombination.LogicalOperators.Or, lowWaterLTest, superLowTarrifTest);
                    procLowLevels.Name = procLowLevels.FullTestString;
                    AddConditionToSubSystem(procLowLevels, subSystem);
                    var procFirstLevels = new LogicalCombination(LogicalCombination.LogicalOperators.And, procLevels, procLowLevels);
                    procFirstLevels.Name = procFirstLevels.FullTestString;
                    AddConditionToSubSystem(procFirstLevels, subSystem);

                    var startOp = new LogicalCombination(LogicalCombination.LogicalOperators.And, actTest, procFirstLevels);
                    startOp.Name = string.Format("Start Pumps in {0} to {1}", pumpingStation.Name, waterContainer.Name);
                    AddConditionToSubSystem(startOp, subSystem);

                    // The stop condition is stopActTest AND ((lowActTest OR outside super-low) AND
                    // (superLowActTest OR outside normal)). Example: while "Vazio Normal" is
                    // active, outside super-low is True and outside normal is False, so the stop
                    // depends on stopActTest and superLowActTest.
                    var procHighTarrif = new LogicalCombination(LogicalCombination.LogicalOperators.Or, lowActTest, nExtSuperLowTarrifTest);
                    procHighTarrif.Name = procHighTarrif.FullTestString;
                    AddConditionToSubSystem(procHighTarrif, subSystem);
                    var procLowTarrif = new LogicalCombination(LogicalCombination.LogicalOperators.Or, superLowActTest, nExtNormalTarrifTest);
                    procLowTarrif.Name = procLowTarrif.FullTestString;
                    AddConditionToSubSystem(procLowTarrif, subSystem);
                    var procSecondLevels = new LogicalCombination(LogicalCombination.LogicalOperators.And, procHighTarrif, procLowTarrif);
                    procSecondLevels.Name = procSecondLevels.FullTestString;
                    AddConditionToSubSystem(procSecondLevels, subSystem);

                    var stopOp = new LogicalCombination(LogicalCombination.LogicalOperators.And, stopActTest, procSecondLevels);
                    stopOp.Name = string.Format("Stop Pumps in {0} to {1}", pumpingStation.Name, waterContainer.Name);
                    AddConditionToSubSystem(stopOp, subSystem);

                    // cycle all pumps, because check for correct level is concluded
                    foreach (Pump pump in pumpingStation.Pumps)
                    {
                        // All pumps of a station share one start and one stop combination
                        // instance.
                        pump.StartOperationCondition = startOp;
                        pump.StopOperationCondition = stopOp;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Single registration point for the tests built above; UpdateOperatingConditions evaluates
        /// what is held in this list.
        /// </summary>
        public static void AddConditionToSubSystem(LogicalTest newLogicalTest, SubSystem subSystem)
        {
            subSystem.LogicalTests.Add(newLogicalTest);
        }

        /// <summary>
        /// Runs once per simulated instant after CreateDefaultOperatingConditions. currentInstant
        /// drives the day, time and tariff tests and the reforcing windows.
        /// </summary>
        public static void UpdateOperatingConditions(SubSystem subSystem, DateTime currentInstant)
        {
            // Update current result for simple logical test
            foreach (LogicalTest logicalTest in subSystem.LogicalTests.Where(lt => !(lt is LogicalCombination)))
            {
                switch (logicalTest.LogicalTestType)
                {
                    // A Result or Number test cannot be evaluated here. One such test in the
                    // subsystem makes the whole update throw before any combination is evaluated.
                    case LogicalTest.LogicalTestTypes.Result:
                        throw new NotImplementedException("Missing Implementation");
                    case LogicalTest.LogicalTestTypes.Number:
                        throw new NotImplementedException("Missing Implementation");
                    case LogicalTest.LogicalTestTypes.WaterLevelInWaterContainer:
                        WaterLevelInWaterContainer waterLevelInWaterContainer = logicalTest as WaterLevelInWaterContainer;
                        // The level is derived from the container's current volume through its
                        // volume-to-level relation, then handed to the handler to set the test's
                        // result.
                        double level = ((WaterContainer)waterLevelInWaterContainer.WaterContainer).GetLevelFromVolume(((WaterContainer)waterLevelInWaterContainer.WaterContainer).CurrentVolume);
                        LogicalTestHandler.PerformWaterLevelInWaterContainerTest(waterLevelInWaterContainer, level);
                        break;
                    case LogicalTest.LogicalTestTypes.DayOfWeek:
                        DayOfWeekTest dayOfWeekTest = logicalTest as DayOfWeekTest;
                        LogicalTestHandler.PerformDayOfWeekTest(dayOfWeekTest, currentInstant);
                        break;
                    case LogicalTest.LogicalTestTypes.TimeOfDay:
                        TimeOfDayTest timeOfDayTest = logicalTest as TimeOfDayTest;
                        LogicalTestHandler.PerformTimeOfDayTest(timeOfDayTest, currentInstant);
                        break;
                    case LogicalTest.LogicalTestTypes.Tariff:
                        EnergyTariffTest energyTariffTest = logicalTest as EnergyTariffTest;
                        var activeEnergyTariffName = GetTariffNameAtInstant(subSystem, currentInstant);
                        // Example: with "Super Vazio" active, an inside "Super Vazio" test and an
                        // outside "Vazio Normal" test become True, while an inside "Vazio Normal"
                        // test becomes False. The active name is looked up again for every tariff
                        // test.
                        if ((activeEnergyTariffName == energyTariffTest.EnergyTariffName && energyTariffTest.InsidePeriod)
                            || (activeEnergyTariffName != energyTariffTest.EnergyTariffName && !energyTariffTest.InsidePeriod))
                        {
                            energyTariffTest.CurrentResult = LogicalTest.Results.True;
                        }
                        else
                        {
                            energyTariffTest.CurrentResult = LogicalTest.Results.False;
                        }
                        break;
                    // Combinations are filtered out above, so this case is reached only if a test
                    // that is not a LogicalCombination reports this type.
                    case LogicalTest.LogicalTestTypes.LogicalCombination:
                        throw new InvalidOperationException("");
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Runs after every simple test has its result for currentInstant, so combinations are
            // evaluated on current inputs. Iteration follows LogicalTests order, in which operands
            // were added before their combinations.
            var combinationTests = subSystem.LogicalTests.Where(lt => lt is LogicalCombination);
            foreach (LogicalCombination logicalCombination in combinationTests)
            {
                LogicalTestHandler.PerformLogicalCombinationTest(logicalCombination);
            }

            // update PowerPlant by day
            foreach (PowerPlant powerPlant in subSystem.PowerPlantsInSubSystem)
            {
                // The filter does not depend on the plant, so every power plant ends up with the
                // same flag value.
                IList<WaterConsumer> waterConsumerInSubSystem =
                    subSystem.WaterConsumerInSubSystem.Where(x => x.ResidualFlowMethod == WaterConsumer.ResidualFlowMethods.AccumulateVolumeByHour)
                             .ToList();

                // Reset first so that a flag set at an earlier instant clears once no reforce
                // window applies.
                powerPlant.ExternalReforcingOn = false;

                foreach (WaterConsumer waterConsumer in waterConsumerInSubSystem)
                {
                    // Every consumer using AccumulateVolumeByHour must be a ReservoirReforce, or
                    // this cast throws InvalidCastException.
                    ReservoirReforce reservoirReforce = (ReservoirReforce)waterConsumer;

                    // The window is half-open, from StartDate inclusive to EndDate exclusive, and
                    // counts only while AccumulatedVolume is below TotalVolume. One active reforce
                    // is enough to set the flag.
                    if (reservoirReforce.StartDate <= currentInstant
                        && reservoirReforce.EndDate > currentInstant
                        && (reservoirReforce.AccumulatedVolume < reservoirReforce.TotalVolume))
                        powerPlant.ExternalReforcingOn = true;
                }
            }

            // update PumpingStations
            foreach (PumpingStation pumpingStation in subSystem.PumpingStationsInSubSystem)
            {
                IList<WaterConsumer> waterConsumerInSubSystem =
                    subSystem.WaterConsumerInSubSystem.Where(x => x.ResidualFlowMethod == WaterConsumer.ResidualFlowMethods.AccumulateVolumeByHour)
                             .ToList();

                // Same rule as for power plants: the flag is cleared, then set if any
                // hour-accumulating reforce is inside its window and not yet full.
                pumpingStation.ExternalReforcingOn = false;

                foreach (WaterConsumer waterConsumer in waterConsumerInSubSystem)
                {
                    ReservoirReforce reservoirReforce = (ReservoirReforce)waterConsumer;


                    if (reservoirReforce.StartDate <= currentInstant
                        && reservoirReforce.EndDate > currentInstant
                        && reservoirReforce.AccumulatedVolume < reservoirReforce.TotalVolume)
                        pumpingStation.ExternalReforcingOn = true;
                }
            }
        }
    }
}
