/*
 * Tests the hydraulic model's data-file round trips and its report files. Each test runs in a
 * fresh temporary folder that is made the process's working directory, so the relative data-file
 * and file-list names land there. One test writes every module's file and a file list, then has
 * the model run rebuild a sub-system from them. Others check that schedule ends survive a write
 * and read, that a missing or malformed file stops a module, and that the external model program
 * runs, optimises and rejects duplicate names. The Optimise helper drives the optimisation
 * directly, and the last two tests read back the global and mass balance reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.HydraulicStructures.Business.Modules;
using CalviNor.HydraulicStructures.Business.Views;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.LogicalTests.Domain;
using CalviNor.Models.Base;
using CalviNor.Models.HydraulicStructures.NumericalModel;
using CalviNor.Utils;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Tests.Common;
using Xunit;
using H = CalviNor.HydraulicStructures.Business.HydraulicStructuresHandler;

namespace Hydraulic.Tests
{
    /// <summary>The model's data files (written by its modules, read back by the model run) and the report files.</summary>
    public class FileTests : IDisposable
    {
        /// <summary>
        /// A new folder per instance; xUnit makes one instance for each test, so no test sees
        /// another's files.
        /// </summary>
        readonly string folder = Temp.Folder();
        readonly string current = Environment.CurrentDirectory;

        public FileTests()
        {
            // Every relative path below, such as "model.dat" and the file list, now resolves
            // inside the temporary folder.
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            // Restored before the delete, so the folder is no longer the working directory when it
            // is removed.
            Environment.CurrentDirectory = current;
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ModelRunBuildsItsSubSystemFromTheFilesTheModulesWrite()
        {
            // This is the written side of the round trip: one reservoir at level 40, which is 400
            // m3 by the helper's tenth, plus a crop group and a whole-day workday tariff schedule.
            var source = new SubSystem();
            var reservoir = ModelTests.Reservoir("R", 0);
            reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
            reservoir.InitialWaterLevel = 40;
            reservoir.MinimumExplorationLevel = 10;
            reservoir.MaximumFloodLevel = 100;
            H.AddWaterStructureToSubSystem(reservoir, source);
            // A crop group without the "Theoric" and "Real" water needs (the database's are named by their scenarios).
            source.CropGroups.Add(new CropGroup("Cereals", "Maize"));
            source.EnergyTariffSchedules.Add(new EnergyTariffSchedule { EnergyTariffScheduleType = EnergyTariffSchedule.EnergyTariffScheduleTypes.vazio, DayOfWeek = DayOfWeekTypes.Workday, TimeStart = new DateTime(1900, 1, 1), TimeEnd = new DateTime(1900, 1, 1, 23, 59, 59) });
            // Each module writes its part to its own file; the model file carries the scenario and
            // the run's start and end instants.
            ModuleModel.WriteModelDataFile(new ModuleModel(false) { ScenarioName = "S", StartInstant = new DateTime(2021, 1, 1), EndInstant = new DateTime(2021, 1, 2) }, "model.dat");
            ModuleReservoir.WriteReservoirDataFile(source, "reservoirs.dat");
            ModuleChannel.WriteChannelDataFile(source, "channels.dat");
            ModuleFlowControlStructure.WriteFlowControlDataFile(source, "flow.dat");
            ModuleAgriculture.WriteAgricultureDataFile(source, "agriculture.dat");
            ModuleWaterConsumer.WriteWaterConsumersDataFile(source, "consumers.dat");
            ModuleSchedule.WriteScheduleDataFile(source, "schedule.dat");
            // The file list maps each key the model run looks up to a data file written above;
            // Save writes it out before the run reads it.
            using (var fileList = new EnterData(ModelUtils.FileList, FileAccess.Write, true))
            {
                foreach (var file in new Dictionary<string, string> { { "IN_MODEL", "model.dat" }, { "RESERVOIR_DAT", "reservoirs.dat" }, { "CHANNEL_DAT", "channels.dat" }, { "FLOW_CONTROL_STRUCTURES_DAT", "flow.dat" }, { "AGRICULTURE_DAT", "agriculture.dat" }, { "WATERCONSUMER_DAT", "consumers.dat" }, { "SCHEDULE_DAT", "schedule.dat" } })
                    fileList.WriteLine(file.Key, file.Value);
                fileList.Save();
            }

            // A fresh model and sub-system, filled only from the files the file list names.
            var model = new ModuleModel();
            var subSystem = new SubSystem();
            ModuleWaterConsumer moduleWaterConsumer;
            H.CreateSubSystemForModel(subSystem, model, out moduleWaterConsumer);

            var read = subSystem.ValleyDamedReservoirsInSubSystem.Single();
            // The end instant comes back from model.dat, so the model itself was read from file.
            Assert.Equal(new DateTime(2021, 1, 2), model.EndInstant);
            // Both points of the helper's level-volume curve come back: levels 0 and 100.
            Assert.Equal(new[] { 0d, 100 }, read.LevelVolumeRelations.Select(r => r.WaterLevel));
            // The run starts at the volume of the initial level and holds the level tests of the reservoir.
            Assert.Equal(400, read.CurrentVolume, 6);
            Assert.Equal(1000, read.MaximumVolume, 6);
            // Twelve is the count CreateWaterLevelInWaterContainerTests makes for one reservoir,
            // as ModelTests also checks.
            Assert.Equal(12, subSystem.LogicalTests.OfType<WaterLevelInWaterContainer>().Count(t => t.WaterContainer == read));
            Assert.Equal(EnergyTariffSchedule.EnergyTariffScheduleTypes.vazio, subSystem.EnergyTariffSchedules.Single().EnergyTariffScheduleType);
            // The crop group's second constructor argument is read back as its representative
            // culture.
            Assert.Equal("Maize", subSystem.CropGroups.Single().RepresentativeCulture);
        }

        [Fact]
        public void ScheduleFileKeepsTheEndsOfTheSchedules()
        {
            var source = new SubSystem();
            // Two schedules end at 05:59:59 and 23:59:59; comparing them after the round trip
            // checks that the minutes and seconds survive the file, not just the hours.
            foreach (var end in new[] { new DateTime(1900, 1, 1, 5, 59, 59), new DateTime(1900, 1, 1, 23, 59, 59) })
                source.EnergyTariffSchedules.Add(new EnergyTariffSchedule { TimeStart = new DateTime(1900, 1, 1), TimeEnd = end });
            ModuleSchedule.WriteScheduleDataFile(source, "schedule.dat");

            var read = new SubSystem();
            ModuleSchedule.ReadScheduleDataFile(read, "schedule.dat");

            Assert.Equal(source.EnergyTariffSchedules.Select(s => s.TimeEnd), read.EnergyTariffSchedules.Select(s => s.TimeEnd));
        }

        [Fact]
        public void ModelRunStopsWhenItsScheduleOrChannelFileCannotBeRead()
        {
            // The reach length "1O0" holds a letter O, so the channel file opens, but a number in
            // it cannot be parsed.
            File.WriteAllLines("channels.dat", new[] { "<BeginChannel>", "NAME : Canal", "<<BeginReach>>", "NAME : Reach 1", "LENGTH : 1O0", "<<EndReach>>", "<EndChannel>" });
            using (var fileList = new EnterData(ModelUtils.FileList, FileAccess.Write, true))
            {
                // The schedule key names a file that is never written.
                fileList.WriteLine("SCHEDULE_DAT", "missing.dat");
                fileList.WriteLine("CHANNEL_DAT", "channels.dat");
                fileList.Save();
            }

            // Each module constructor reads its file through the file list: the absent schedule
            // file gives FileNotFoundException, and the bad length gives FormatException.
            Assert.Throws<FileNotFoundException>(() => new ModuleSchedule(new SubSystem(), null));
            Assert.Throws<FormatException>(() => new ModuleChannel(new SubSystem(), null));
        }

        [Fact]
        public void ModelProgramRunsTheFilesOfTheStudiosModelAndOptimises()
        {
            var model = new HydraulicStructuresModel();
            // One data file per default module, named after the module inside the temporary
            // folder.
            var files = model.DefaultModules.Select(m => new ModuleFile(m, folder)).ToList<IModuleInSimulation>();
            var subSystem = new SubSystem();
            // The two reservoirs, North and South, both start at level 40; the loop below adds an
            // all-day winter vazio schedule for every day type.
            foreach (var name in new[] { "North", "South" })
            {
                var reservoir = ModelTests.Reservoir(name, 0);
                reservoir.Geometry = new NetTopologySuite.Geometries.Point(-8, 38);
                reservoir.InitialWaterLevel = 40;
                H.AddWaterStructureToSubSystem(reservoir, subSystem);
            }
            foreach (DayOfWeekTypes day in Enum.GetValues(typeof(DayOfWeekTypes)))
                subSystem.EnergyTariffSchedules.Add(new EnergyTariffSchedule { EnergyTariffScheduleType = EnergyTariffSchedule.EnergyTariffScheduleTypes.vazio, DaylightSavingTimePeriod = EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime, DayOfWeek = day, TimeStart = new DateTime(1900, 1, 1), TimeEnd = new DateTime(1900, 1, 1, 23, 59, 59) });
            // The Model and Optimization modules write their own objects; every other module
            // writes the sub-system.
            var objects = new Dictionary<string, object> { { "Model", new ModuleModel(false) { StartInstant = new DateTime(2021, 1, 1), EndInstant = new DateTime(2021, 1, 2) } }, { "Optimization", new ModuleOptimization() } };
            foreach (var file in files)
                file.NumericalModule.WriteObjectToFile(objects.ContainsKey(file.NumericalModule.Name) ? objects[file.NumericalModule.Name] : subSystem, file.DataFileName);
            model.PrepareProjectExecution(files, folder, folder, folder, 1, null, false, false, null);
            model.ModelEngine.Executable = model.DefaultExecutable;

            // Runs the external model program in the folder; its log is passed as the assertion
            // message, so a failure shows it.
            model.ModelEngine.ExecuteEngine(folder, 1);

            Assert.True(model.ModelEngine.ExitStatus == ModelEngineExitStatus.Success, model.ModelEngine.ModelLog);
            // The model asks for the optimisation, which takes the reservoirs in turn.
            Assert.Contains("Optimizing: North", model.ModelEngine.ModelLog);
            // A manual gate and a power plant leaving North, to no structure its operating rules name: no rule is made for them and the run optimises.
            foreach (var connector in new WaterObjectConnector[] { new ManualGate { Name = "Gate", ConnectorType = WaterObjectConnector.ConnectorTypes.ManualGate }, new PowerPlant { Name = "Plant", ConnectorType = WaterObjectConnector.ConnectorTypes.PowerPlant, EnergyTariffName = "Tariff" } })
            {
                // Both connectors run from the first reservoir, North, to the last, South.
                H.CreateConnectionBetweenWaterContainer(subSystem.ValleyDamedReservoirsInSubSystem.First(), subSystem.ValleyDamedReservoirsInSubSystem.Last(), connector);
                H.AddWaterStructureToSubSystem(connector, subSystem);
            }
            subSystem.EnergyTariffs.Add(new EnergyTariff { Name = "Tariff" });
            // Only the files holding the new connectors and the tariff are written again; the
            // others stay from the first run.
            foreach (var file in files.Where(f => f.NumericalModule.Name == "Flow Control Structures" || f.NumericalModule.Name == "Schedule"))
                file.NumericalModule.WriteObjectToFile(subSystem, file.DataFileName);
            model.ModelEngine.ExecuteEngine(folder, 1);
            Assert.True(model.ModelEngine.ExitStatus == ModelEngineExitStatus.Success, model.ModelEngine.ModelLog);
            Assert.Contains("Optimizing: North", model.ModelEngine.ModelLog);
            // Two reservoirs of one name (the gate and plant files written again with them): the program stops with an error.
            subSystem.ValleyDamedReservoirsInSubSystem.Last().Name = "North";
            foreach (var file in files.Where(f => f.NumericalModule.Name == "Reservoirs" || f.NumericalModule.Name == "Flow Control Structures"))
                file.NumericalModule.WriteObjectToFile(subSystem, file.DataFileName);
            model.ModelEngine.ExecuteEngine(folder, 1);
            // The run now ends with ModelError, and its log names the duplicate.
            Assert.Equal(ModelEngineExitStatus.ModelError, model.ModelEngine.ExitStatus);
            Assert.Contains("Water Containers with the same name: North", model.ModelEngine.ModelLog);
        }

        /// <summary>Optimises reservoir R, fed by a pump of 100 m3 a step, from January 1 with the given step: R starts
        /// at the level, its inflow and ecological flow are given in m3 a step for January, February and March.</summary>
        static IDictionary<DateTime, ModuleOptimization.OptimizedCondition> Optimise(double step, double level, double[] inflows, double[] outflows, DateTime end)
        {
            // Source holds 1000 m3 and does not compute its level; a channel and a pumping station
            // both lead from it to R.
            var subSystem = new SubSystem();
            var source = ModelTests.Reservoir("Source", 1000);
            source.CalculateLevel = false;
            var reservoir = ModelTests.Reservoir("R", 0);
            reservoir.InitialWaterLevel = level;
            reservoir.NaturalInflowActive = reservoir.EcologicalFlowActive = true;
            // In these monthly series index 0 is January, so months 0 to 2 are January to March.
            reservoir.NaturalInflowSeries = H.InitializeMontlhyTimeSeries();
            reservoir.EcologicalFlowSeries = H.InitializeMontlhyTimeSeries();
            for (var month = 0; month < 3; month++)
            {
                // A volume per step over the step's length in seconds gives m3/s: 600 m3 over a
                // ten-day step of 864000 s is 600/864000.
                reservoir.NaturalInflowSeries.Values[month].Value = inflows[month] / step;
                reservoir.EcologicalFlowSeries.Values[month].Value = outflows[month] / step;
            }
            var station = new PumpingStation("P");
            H.CreateConnectionBetweenWaterContainer(source, reservoir, station);
            // A nominal flow of 100/step m3/s pumps exactly 100 m3 in one step of any length.
            station.AddPump(new Pump { NominalFlow = 100 / step, PumpStatusType = Pump.PumpStatusTypes.Active });
            foreach (var structure in new WaterStructure[] { source, reservoir, station, new Channel { Name = "Canal", ChannelType = Channel.ChannelTypes.Channel, InletContainer = source, OutletContainer = reservoir } })
                H.AddWaterStructureToSubSystem(structure, subSystem);
            foreach (DayOfWeekTypes day in Enum.GetValues(typeof(DayOfWeekTypes)))
                subSystem.EnergyTariffSchedules.Add(new EnergyTariffSchedule { EnergyTariffScheduleType = EnergyTariffSchedule.EnergyTariffScheduleTypes.vazio, DaylightSavingTimePeriod = EnergyTariffSchedule.DaylightSavingTimePeriodTypes.Wintertime, DayOfWeek = day, TimeStart = new DateTime(1900, 1, 1), TimeEnd = new DateTime(1900, 1, 1, 23, 59, 59) });

            // Runs from 1 January 2021 to the given end; OptimizedConditions must hold exactly one
            // entry, whose value is keyed by step instant.
            return new ModuleOptimization(subSystem, new ModuleModel(false) { StartInstant = new DateTime(2021, 1, 1), EndInstant = end, TimeStep = step }).OptimizedConditions.Single().Value;
        }

        [Fact]
        public void OptimisationSpillsOnlyWhatTheLastBalanceOverflows()
        {
            // Ten-day steps. February empties the full reservoir: the 50 m3 pumped for it, regrouped to the first step,
            // spill in January, and the March flood (1100 m3 a step) still fills the reservoir to its top.
            var conditions = Optimise(864000, 100, new[] { 600.0, 0, 1600 }, new[] { 500.0, 500, 500 }, new DateTime(2021, 4, 1));

            // The 50 m3 spread over 864000 s is the flow kept at the first step, 1 January.
            Assert.Equal(50 / 864000.0, conditions[new DateTime(2021, 1, 1)].Flow, 12);
            // At the end instant, 1 April, R is back at its full 100 m (1000 m3).
            Assert.Equal(100, conditions[new DateTime(2021, 4, 1)].Level, 6);
        }

        [Fact]
        public void OptimisationPumpsOnceTheBlockThatHasNoRoomToMoveEarlier()
        {
            // Twenty-day steps, one in February, which drains the reservoir from 950 m3 to 50 below its minimum: the
            // 100 m3 block pumped then has no room at any earlier step of the nearly full reservoir, and stays alone.
            var conditions = Optimise(1728000, 95, new[] { 1000.0, 0, 0 }, new[] { 1000.0, 1000, 0 }, new DateTime(2021, 3, 22));

            // Steps of 1728000 s (20 days) from 1 January to 22 March give five instants: January
            // 1 and 21, February 10, March 2 and 22. Only the third, in February, carries the
            // block, as 100/1728000 m3/s.
            Assert.Equal(new[] { 0, 0, 100 / 1728000.0, 0, 0 }, conditions.Values.Select(c => c.Flow));
        }

        /// <summary>
        /// Pairs a numerical module with its data file in the given folder; the HDF and final file
        /// names are null.
        /// </summary>
        class ModuleFile : IModuleInSimulation
        {
            public ModuleFile(INumericalModule module, string folder)
            {
                NumericalModule = module;
                DataFileName = Path.Combine(folder, module.Name + ".dat");
            }

            public INumericalModule NumericalModule { get; private set; }
            public string DataFileName { get; private set; }
            public string HDFFileName { get { return null; } }
            public string FinalFileName { get { return null; } }
        }

        [Fact]
        public void GlobalBalanceWorkbookHasOneRowPerDayInThousandsAndMWh()
        {
            // The view fills a copy of the template beside the program.
            var template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportTemplates\\GlobalView-Template.xlsx");
            // Makes the ReportTemplates folder beside the program; the template file is deleted
            // again after the write.
            Directory.CreateDirectory(Path.GetDirectoryName(template.Replace('\\', '/')));
            using (var document = SpreadsheetDocument.Create(template, SpreadsheetDocumentType.Workbook))
            {
                var sheet = document.AddWorkbookPart().AddNewPart<WorksheetPart>();
                // The template's one sheet, "Dados Base", has a header row of nine empty cells, A1
                // to I1, matching the nine values read back.
                sheet.Worksheet = new Worksheet(new SheetData(new Row(Enumerable.Range(0, 9).Select(i => new Cell { CellReference = (char)('A' + i) + "1" })) { RowIndex = 1 }));
                document.WorkbookPart.Workbook = new Workbook(new Sheets(new Sheet { Name = "Dados Base", SheetId = 1, Id = document.WorkbookPart.GetIdOfPart(sheet) }));
            }
            var day = new DateTime(2021, 3, 10);
            try
            {
                // Both views fall on the same day, so they merge into one row.
                GlobalBalanceView.WriteViewToFile("global.xlsx", new List<GlobalBalanceView> { new GlobalBalanceView(day, 1000, 2000, 2500, 10, 0, 0, 0), new GlobalBalanceView(day, 500, 0, 500, 5, 0, 0, 0) });
            }
            finally
            {
                // Deleted in finally, so the template does not stay beside the program if the
                // write throws.
                File.Delete(template);
            }

            using (var document = SpreadsheetDocument.Open("global.xlsx", false))
            {
                // Only rows after header row 1, which must be exactly one.
                var rows = document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Row>().Where(r => r.RowIndex > 1).ToList();
                var values = rows.Single().Elements<Cell>().Select(c => double.Parse(c.CellValue.Text, System.Globalization.CultureInfo.InvariantCulture)).ToList();
                // The row sums the two views per column: (1000+500)/1000 = 1.5, (2000+0)/1000 = 2,
                // (2500+500)/1000 = 3, then 10+5 = 15 unscaled and three zeros. The last cell is
                // the first of the day's month, 1 March, as an OLE date.
                Assert.Equal(new[] { day.ToOADate(), 1.5, 2, 3, 15, 0, 0, 0, new DateTime(2021, 3, 1).ToOADate() }, values);
            }
        }

        [Fact]
        public void MassBalanceErrorIsWhatTheVolumesDoNotExplain()
        {
            // Starts with 100 and 10, the first two terms of the balance below.
            var balance = new MassBalanceView(DateTime.Today, 100, 10);
            balance.SetFinalValues(110, 10, 3, 5, 0, 1, 0, 20, 0, 0, 0, 0);
            MassBalanceView.WriteViewToFile("mass.csv", new[] { balance });

            // 100 + 10 + 20 in, 110 + 10 kept, 3 + 5 + 1 out: 1 m3 unexplained.
            Assert.Equal(1, balance.MassError, 6);
            Assert.EndsWith(";1", File.ReadAllLines("mass.csv")[1]);
        }
    }
}
