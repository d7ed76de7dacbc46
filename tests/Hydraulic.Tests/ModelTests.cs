/*
 * Tests single steps of the hydraulic handler on small networks. They are built from a reservoir
 * helper whose level is a tenth of its volume, so every expected level, volume, head and energy
 * can be worked by hand. Conditions are either preset results from the Result helper or real level
 * and tariff tests registered in a sub-system. Each test calls the handler's update and process
 * methods directly, with flows set before volumes where both are run, and then checks flows,
 * states, volumes and energy.
 */
using System;
using System.IO;
using System.Linq;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.Domain;
using CalviNor.Shared.Domain;
using Tests.Common;
using Xunit;
using H = CalviNor.HydraulicStructures.Business.HydraulicStructuresHandler;

namespace Hydraulic.Tests
{
    /// <summary>The time step of the hydraulic network: reservoir balance, gates, pumps, turbines, consumers and the logical tests.</summary>
    public class ModelTests
    {
        /// <summary>
        /// A day in March, so the monthly series read their index 2 value.
        /// </summary>
        static readonly DateTime March = new DateTime(2021, 3, 10, 12, 0, 0);

        /// <summary>A reservoir whose level is a tenth of its volume (0..100 m for 0..1000 m3).</summary>
        public static ValleyDamedReservoir Reservoir(string name, double volume)
        {
            // The two curve points, (0 m, 0 m3) and (100 m, 1000 m3), make level a tenth of
            // volume: 700 m3 gives 70 m.
            var reservoir = new ValleyDamedReservoir { Name = name, CalculateLevel = true, MaximumVolume = 1000, FullStorgeLevel = 100, CurrentVolume = volume };
            reservoir.AddLevelVolumeRelations(new LevelVolumeRelation(0, 0, 0));
            reservoir.AddLevelVolumeRelations(new LevelVolumeRelation(100, 1000, 50));
            return reservoir;
        }

        /// <summary>A monthly cyclic series with the value in March only.</summary>
        static TimeSeries InMarch(double value)
        {
            var series = H.InitializeMontlhyTimeSeries();
            // Index 2 is March; other months read 0, as April does in the first test.
            series.Values[2].Value = value;
            return series;
        }

        static T Connect<T>(SubSystem subSystem, WaterContainer from, WaterContainer to, T connector) where T : WaterObjectConnector
        {
            // Links the connector between the two containers and registers it, so updates over the
            // whole sub-system include it.
            H.CreateConnectionBetweenWaterContainer(from, to, connector);
            H.AddWaterStructureToSubSystem(connector, subSystem);
            return connector;
        }

        static LogicalTest Result(LogicalTest.Results result)
        {
            // A day-of-week test with its current result preset, used as a fixed start or stop
            // condition.
            return new DayOfWeekTest { CurrentResult = result };
        }

        [Fact]
        public void ReservoirBalanceTakesTheMonthOfTheSeriesAndSpillsAboveTheMaximum()
        {
            var subSystem = new SubSystem();
            var reservoir = Reservoir("R", 900);
            reservoir.NaturalInflowActive = true;
            reservoir.NaturalInflowSeries = InMarch(3);
            reservoir.EcologicalFlowActive = true;
            reservoir.EcologicalFlowSeries = InMarch(0.5);
            var consumer = new GenericWaterConsumer("C", "") { FlowTimeSeries = InMarch(0.5) };
            reservoir.AddWaterConsumer(consumer);
            H.AddWaterStructureToSubSystem(reservoir, subSystem);

            // The series flows for the instant are set first; the volume update then applies them
            // over a 100 s step.
            H.UpdateNaturalInflow(reservoir, March);
            H.UpdateEcologicalFlow(reservoir, March);
            H.UpdateWaterConsumerFlow(consumer, March);
            H.UpdateVolumesInWaterContainer(subSystem, 100);

            // 900 + (3 - 0.5 - 0.5) * 100 = 1100: 100 m3 leave as 1 m3/s of flood flow.
            Assert.Equal(0.5, consumer.CurrentFlow);
            Assert.Equal(1, reservoir.CurrentFloodFlow, 6);
            Assert.Equal(1000, reservoir.CurrentVolume, 6);

            H.UpdateNaturalInflow(reservoir, March.AddMonths(1));
            // April has no value in the series, so the inflow drops to 0.
            Assert.Equal(0, reservoir.CurrentNaturalInflow);
        }

        [Fact]
        public void ConnectorsMoveWaterBetweenReservoirsInOneStep()
        {
            var subSystem = new SubSystem();
            var upper = Reservoir("Upper", 500);
            var lower = Reservoir("Lower", 500);
            H.AddWaterStructureToSubSystem(upper, subSystem);
            H.AddWaterStructureToSubSystem(lower, subSystem);
            // The gate is started and never stopped, so it opens to its 2 m3/s maximum.
            var gate = Connect(subSystem, upper, lower, new ManualGate { Name = "G", MaximumFlow = 2, StartOperationCondition = Result(LogicalTest.Results.True), StopOperationCondition = Result(LogicalTest.Results.False) });

            H.UpdateFlowThroughWaterObjectConnector(subSystem, 10, false);
            H.UpdateVolumesInWaterContainer(subSystem, 10);

            // The gate opens in one step (no gradual opening); the volume moves with the mean of the old and new flows.
            Assert.Equal(2, gate.CurrentFlowNew);
            // The mean of the old 0 and new 2 m3/s is 1 m3/s; over 10 s that moves 10 m3.
            Assert.Equal(490, upper.CurrentVolume, 6);
            Assert.Equal(510, lower.CurrentVolume, 6);
        }

        [Fact]
        public void GatesRampAndFollowTheDemandDownstream()
        {
            var upper = Reservoir("Upper", 500);
            var lower = Reservoir("Lower", 500);
            var manual = new ManualGate { MaximumFlow = 10, OpenGradually = true, OpenClosingTime = 100, StartOperationCondition = Result(LogicalTest.Results.True), StopOperationCondition = Result(LogicalTest.Results.False) };
            H.CreateConnectionBetweenWaterContainer(upper, lower, manual);

            // Opening gradually covers 10 m3/s in 100 s, that is 0.1 m3/s each second, so 50 s
            // give 5.
            H.ProcessManualGate(manual, 50);
            Assert.Equal(5, manual.CurrentFlowNew, 6);
            Assert.Equal(Gate.GateStatusTypes.OPENINGGATE, manual.GateStatus);
            H.ProcessManualGate(manual, 80);
            // Another 80 s would pass 10, so the flow stops at the maximum and the gate reports
            // open and stopped.
            Assert.Equal(10, manual.CurrentFlowNew, 6);
            Assert.Equal(Gate.GateStatusTypes.OPENGATESTOPPED, manual.GateStatus);
            manual.StartOperationCondition = Result(LogicalTest.Results.False);
            manual.StopOperationCondition = Result(LogicalTest.Results.True);
            H.ProcessManualGate(manual, 30);
            // Closing for 30 s takes 3 off: 10 - 3 = 7.
            Assert.Equal(7, manual.CurrentFlowNew, 6);
            Assert.Equal(Gate.GateStatusTypes.CLOSINGGATE, manual.GateStatus);
            manual.OpenGradually = false;
            // Without gradual opening the gate closes fully in one call.
            H.ProcessManualGate(manual, 1);
            Assert.Equal(0, manual.CurrentFlowNew);
            Assert.Equal(Gate.GateStatusTypes.FULLYCLOSED, manual.GateStatus);

            // The automatic gate feeds what leaves the reservoir below it: 3 downstream and 1 to a consumer, up to its maximum.
            var automatic = new AutomaticGate { MaximumFlow = 3.5 };
            H.CreateConnectionBetweenWaterContainer(upper, lower, automatic);
            H.CreateConnectionBetweenWaterContainer(lower, Reservoir("Sea", 0), new FreeFlowConnector { CurrentFlowNew = 3 });
            lower.AddWaterConsumer(new GenericWaterConsumer { CurrentFlow = 1 });
            H.ProcessAutomaticGate(automatic, 10);
            // The demand below is 3 + 1 = 4 m3/s, capped at the gate's 3.5 maximum.
            Assert.Equal(3.5, automatic.CurrentFlowNew);
        }

        [Fact]
        public void PumpsFollowTheirCurveAndConditions()
        {
            var station = new PumpingStation("P");
            // Low at 100 m3 is at 10 m and High at 350 m3 is at 35 m.
            H.CreateConnectionBetweenWaterContainer(Reservoir("Low", 100), Reservoir("High", 350), station);
            var on = new Pump { NominalFlow = 2, NominalHeight = 50, Efficiency = 0.8, StartOperationCondition = Result(LogicalTest.Results.True), StopOperationCondition = Result(LogicalTest.Results.False) };
            var off = new Pump { NominalFlow = 2, NominalHeight = 50, Efficiency = 0.8, StartOperationCondition = Result(LogicalTest.Results.False), StopOperationCondition = Result(LogicalTest.Results.True) };
            station.AddPump(on);
            station.AddPump(off);

            H.ProcessPumpingStation(station, 60);

            // Head 35 - 10 = 25 m, half the nominal height: the curve from 4 m3/s at no head to 2 m3/s at 50 m gives 3 m3/s.
            Assert.Equal(Pump.PumpStates.ON, on.PumpState);
            Assert.Equal(Pump.PumpStates.OFF, off.PumpState);
            Assert.Equal(3, station.CurrentFlowNew, 6);
            // Energy is flow times 9.81 times head over efficiency: 3 * 9.81 * 25 / 0.8 =
            // 919.6875.
            Assert.Equal(3 * 9.81 * 25 / 0.8, on.CurrentEnergyConsumption, 6);
            // The pump held off by its conditions uses no energy.
            Assert.Equal(0, off.CurrentEnergyConsumption);
        }

        [Fact]
        public void PowerPlantTurbinesTheStartedNominalFlowWithTheHeadOfTheDam()
        {
            var plant = new PowerPlant { Name = "PP" };
            // Dam at 250 m3 is at 25 m and Below at 0 m3 is at 0 m, so the head is 25 m.
            H.CreateConnectionBetweenWaterContainer(Reservoir("Dam", 250), Reservoir("Below", 0), plant);
            var turbine = new Turbine { NominalFlow = 5, NominalHeight = 50, StartOperationCondition = Result(LogicalTest.Results.True), StopOperationCondition = Result(LogicalTest.Results.False) };
            turbine.AddTurbineEfficiency(new TurbineEfficency(0, 0));
            // The curve runs from (0, 0) to (10, 2000), so 5 m3/s, halfway, gives 1000.
            turbine.AddTurbineEfficiency(new TurbineEfficency(10, 2000));
            plant.AddTurbine(turbine);

            H.ProcessPowerPlant(plant, 60);

            // 5 m3/s give 1000 kW on the curve at 50 m; the dam is at 25 m, so half of it.
            Assert.Equal(5, plant.CurrentTurbinedFlow);
            Assert.Equal(Turbine.TurbineStates.ON, turbine.TurbineState);
            Assert.Equal(500, turbine.CurrentEnergyProduction, 6);
        }

        [Fact]
        public void ConsumerOfAReservoirBelowItsMinimumLevelGetsNoWater()
        {
            // 50 m3 is level 5, below the minimum of 10 m.
            var reservoir = Reservoir("R", 50);
            reservoir.MinimumExplorationLevel = 10;
            var consumer = new GenericWaterConsumer { FlowTimeSeries = InMarch(2) };
            reservoir.AddWaterConsumer(consumer);

            H.UpdateWaterConsumerFlow(consumer, March);

            Assert.Equal(0, consumer.CurrentFlow);
        }

        [Fact]
        public void InitialLevelOfAStationWithoutValuesIsMinusOne()
        {
            // A local HTTP server serves an empty table at the station data page's path, and the
            // configuration's monitoring URL is pointed at it.
            string root = Temp.Folder();
            Directory.CreateDirectory(Path.Combine(root, "snirh/_dadosbase/site"));
            File.WriteAllText(Path.Combine(root, "snirh/_dadosbase/site/janela_verdados.php"), "<table></table>");
            using (var server = LocalServer.Http(root))
            {
                CalviNor.EnvironmentalMonitoring.Configuration.Configuration.CurrentConfiguration.SnirhUrl = server.Url;
                DateTime refDate;

                // With no rows to read a level from, the call returns -1 and leaves the reference
                // date at its minimum.
                Assert.Equal(-1, H.GetInitialWaterLevelFromInag(new ValleyDamedReservoir { Name = "R", MonitoringStationID = "1627580" }, March, out refDate));
                Assert.Equal(DateTime.MinValue, refDate);
            }
            // Deleted only after the server is disposed.
            Directory.Delete(root, true);
        }

        [Fact]
        public void OperatingConditionsFollowLevelsTariffsAndCombinations()
        {
            var subSystem = new SubSystem();
            // 700 m3 puts the level at 70 m.
            var reservoir = Reservoir("R", 700);
            reservoir.MinimumExplorationLevel = 0;
            var tests = new System.Collections.Generic.List<WaterLevelInWaterContainer>();
            // Fills the list with the reservoir's level tests, whose names start with thresholds
            // such as "Nível < 80%".
            H.CreateWaterLevelInWaterContainerTests(reservoir, subSystem, tests);
            // Workday winter schedules: super vazio from 00:00 to 08:00, and ponta from 08:00 to
            // 23:59:59.
            foreach (var schedule in new[] { Schedule(0, 8, EnergyTariffSchedule.EnergyTariffScheduleTypes.superVazio), Schedule(8, 24, EnergyTariffSchedule.EnergyTariffScheduleTypes.ponta) })
                subSystem.EnergyTariffSchedules.Add(schedule);
            var offPeak = new EnergyTariffTest { EnergyTariffName = "Super Vazio", InsidePeriod = true };
            // With InsidePeriod false, this test passes while the instant is outside the ponta
            // period.
            var notPeak = new EnergyTariffTest { EnergyTariffName = "Ponta", InsidePeriod = false };
            H.AddConditionToSubSystem(offPeak, subSystem);
            H.AddConditionToSubSystem(notPeak, subSystem);
            var below80 = tests.Single(t => t.Name.StartsWith("Nível < 80%"));
            // The start condition needs both the level below 80% and the super vazio period.
            var start = new LogicalCombination(LogicalCombination.LogicalOperators.And, below80, offPeak);
            H.AddConditionToSubSystem(start, subSystem);

            // Wednesday 6 January, 03:00: super off-peak, level 70 m.
            H.UpdateOperatingConditions(subSystem, new DateTime(2021, 1, 6, 3, 0, 0));

            Assert.Equal(12, tests.Count);
            // A level of 70 is below 80% but not below 60%.
            Assert.Equal(LogicalTest.Results.Pass, below80.CurrentResult);
            Assert.Equal(LogicalTest.Results.Fail, tests.Single(t => t.Name.StartsWith("Nível < 60%")).CurrentResult);
            Assert.Equal(LogicalTest.Results.Pass, offPeak.CurrentResult);
            Assert.Equal(LogicalTest.Results.Pass, notPeak.CurrentResult);
            Assert.Equal(LogicalTest.Results.Pass, start.CurrentResult);

            // At 09:00 ponta is on: the off-peak test fails and takes the And combination with it,
            // and notPeak fails because the instant is inside ponta.
            H.UpdateOperatingConditions(subSystem, new DateTime(2021, 1, 6, 9, 0, 0));
            Assert.Equal(LogicalTest.Results.Fail, start.CurrentResult);
            Assert.Equal(LogicalTest.Results.Fail, notPeak.CurrentResult);
        }

        /// <summary>
        /// Times sit on 1 January 1900, so only the time of day matters; an end at hour 24 becomes
        /// 23:59:59, which keeps it within that day.
        /// </summary>
        static EnergyTariffSchedule Schedule(int fromHour, int toHour, EnergyTariffSchedule.EnergyTariffScheduleTypes type)
        {
            return new EnergyTariffSchedule
            {
                EnergyTariffScheduleType = type,
                DaylightSavingTimePeriod = EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime,
                DayOfWeek = DayOfWeekTypes.Workday,
                TimeStart = new DateTime(1900, 1, 1).AddHours(fromHour),
                TimeEnd = new DateTime(1900, 1, 1).AddHours(toHour).AddSeconds(toHour == 24 ? -1 : 0)
            };
        }
    }
}
