/*
 * Integration tests of the operational modelling layer against the shared test database of
 * DatabaseFixture: the scheduled model job, hot and cold starts, parent and child domains, the
 * configuration file, DAL queries, storing and exporting HDF results, watched-folder imports,
 * boundary-condition files, GFS downloads, the model manager and the server plugin. Small helpers
 * build constant grids, HDF result files and hourly series, and Save persists each entity in its
 * own session scope. Tests then reopen a read scope to check what was stored. Several tests change
 * and save OperationalConfiguration.CurrentConfiguration, which stays in effect for the tests
 * after them. They therefore rely on the collection running serially, which the assembly attribute
 * in DatabaseFixture enforces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using CalviNor.Plugins.Server.OperationalModelling;
using CalviNor.Server;
using CalviNor.Shared.Business;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using CalviNor.Utils.Progress;
using MOHID.Operational.Business;
using MOHID.Operational.Business.GFS;
using MOHID.Operational.DAL;
using MOHID.Operational.Domain;
using MOHID.Studio.Business;
using MOHID.Studio.Domain;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using Quartz;
using Tests.Common;
using Xunit;
using OperationalConfiguration = MOHID.Operational.Configuration.Configuration;

namespace Operational.Tests
{
    /// <summary>
    /// Every test of this class uses the one database that the collection fixture creates and
    /// drops.
    /// </summary>
    [Collection("Operational database")]
    public class OperationalTests
    {
        /// <summary>
        /// A Progress instance with no handler, so the reports of the export are discarded.
        /// </summary>
        static readonly IProgress<Tuple<int, string>> progress = new Progress<Tuple<int, string>>();

        /// <summary>A field of one value on 3 x 2 cells of 10 m.</summary>
        static GridData Field(DateTime instant, double value)
        {
            // Values and Mapping are indexed [row, column]. The loops below fill all 2 rows and 3
            // columns.
            var field = new GridData(Grid.BuildConstantGrid(0, 0, 0, 10, 10, 3, 2, 5, null)) { Instant = instant };
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 3; j++)
                {
                    field.Values[i, j] = value;
                    // Every cell is set as mapped, so no cell of the field is left out when it is
                    // written or read.
                    field.Mapping[i, j] = true;
                }
            return field;
        }

        /// <summary>A results file of one parameter: value + h at start + h hours.</summary>
        static string Results(string folder, string name, string parameter, DateTime start, int hours, double value)
        {
            // hours + 1 fields, one per hour inclusive: Results(..., day, 6, 0) gives 7 fields
            // from 00:00 to 06:00 with values 0 to 6.
            var fields = Enumerable.Range(0, hours + 1).Select(h => Field(start.AddHours(h), value + h)).ToList();
            string file = Path.Combine(folder, name);
            // All fields go into one file under the given parameter; fields[0] is passed as the
            // last argument.
            HDFFileHandler.WriteGridBasedHDFFile(file, new Parameter(parameter), fields, fields[0]);
            return file;
        }

        /// <summary>
        /// Builds an hourly series at point (0, 0) with hours + 1 values, each equal to value + h.
        /// For example, Hourly(flow, day - 2 h, 5, 0) holds 22:00 to 03:00 with values 0 to 5.
        /// </summary>
        static TimeSeries Hourly(Parameter parameter, DateTime start, int hours, double value)
        {
            var series = new TimeSeries(parameter, new Point(0, 0));
            for (int h = 0; h <= hours; h++)
                series.AddSeriesValue(new TimeSeriesValue(start.AddHours(h), value + h));
            return series;
        }

        static T Save<T>(T entity)
        {
            // A scope per call, so each saved entity is written on its own. The same instance is
            // returned, which lets callers read its ID afterwards.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                scope.Save(entity);
            return entity;
        }

        [Fact]
        public void OperationalJobRunsTheDomainOnTheEngineAndStoresItsRestartFiles()
        {
            // The domain is saved before the job runs, because the job and the later read look it
            // up through the database.
            ModelDomain domain = Save(TemplateDomain("operational domain"));

            // Runs the job synchronously through Run, with no scheduler involved.
            Run(domain);
            // A second firing the same day finds the run stored and runs nothing.
            Run(domain);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                domain = new OperationalDAL(scope).ModelDomain.GetByID(domain.ID);
                // Single also proves that the second firing added no run.
                ModelRun run = domain.ModelRuns.Single();
                // new string[3] is three nulls: no error in preparation, execution or storage.
                Assert.Equal(new string[3], new[] { run.DataPreparationError, run.ModelExecutionError, run.DataStorageError });
                Assert.True(run.ColdStart);
                // SpinUpHours = 24 and ForecastHours = 48 give a window from 24 h before today's
                // midnight to 48 h after it.
                Assert.Equal(new[] { DateTime.Today.AddHours(-24), DateTime.Today.AddHours(48) }, new[] { run.StartInstant, run.EndInstant });
                // The Hydrodynamic restart file is stamped with the end of the run and must exist
                // on disk.
                RestartFile hydrodynamic = domain.RestartFiles.Single(r => r.Module == "Hydrodynamic");
                Assert.Equal(run.EndInstant, hydrodynamic.Instant);
                Assert.True(File.Exists(hydrodynamic.Path));
            }
        }

        /// <summary>A Mohid Water domain (not yet saved) run in a project of its own with the cold and hot start templates, on the engine stand-in.</summary>
        static ModelDomain TemplateDomain(string name)
        {
            // The engine stand-in is in build/.
            OperationalConfiguration configuration = OperationalConfiguration.CurrentConfiguration;
            configuration.MohidWater = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "build", "MohidEngine.exe"));
            // Saving makes the engine path part of the shared configuration for later tests too.
            configuration.Save();
            // The saved project supplies the ID, the working directory and the grid file of the
            // domain built below.
            Project project = OperationalToolTests.SaveTemplateProject(name + " project");
            // Writes a constant 0 field as the project's DTM file, which the domain also uses as
            // its grid file.
            Field(DateTime.Today, 0).SaveAs(project.DTMFile);
            // The domain is not saved here, so callers can add hindcast hours or restart files
            // first.
            return new ModelDomain(name, ModelDomain.ModelTypes.MohidWater) { IsLocalDomain = true, LocalProjectID = project.ID, WorkingDirectory = project.ExeDirectory, GridFile = project.DTMFile, SpinUpHours = 24, ForecastHours = 48 };
        }

        /// <summary>Fires the operational job of the domain once.</summary>
        static void Run(ModelDomain domain)
        {
            // The job is keyed by the domain name in the group "tests".
            IJobDetail job = JobBuilder.Create<OperationalModelJob>().WithIdentity(domain.Name, "tests").Build();
            // The job reads its domain and its progress status from these two data map keys.
            job.JobDataMap["ModelDomain"] = domain;
            job.JobDataMap["ProgressStatus"] = new ProgressStatus(domain.Name);
            // Execute is called directly with a JobContext built by the test, so the run finishes
            // before the method returns.
            new OperationalModelJob().Execute(new JobContext { JobDetail = job });
        }

        [Fact]
        public void AHotStartRunsOnlyWhenEveryModuleThatNeedsARestartFileHasOne()
        {
            // The default Mohid Water modules that read a restart file by an initial keyword.
            string[] modules = { "Hydrodynamic", "InterfaceSedimentWater", "InterfaceWaterAir", "WaterProperties" };
            // 4 gives a restart file to every listed module; 1 gives one only to Hydrodynamic.
            foreach (int stored in new[] { 4, 1 })
            {
                ModelDomain domain = TemplateDomain("hot start with " + stored + " restart files");
                // HindcastHours = 12 makes the run start 12 h before today, which is the instant
                // of the stored restart files.
                domain.HindcastHours = 12;
                foreach (string module in modules.Take(stored))
                    domain.AddRestartFile(new RestartFile(DateTime.Today.AddHours(-12), Path.Combine(DatabaseFixture.Temp(), module + ".fin"), module));

                // Saving together with its restart files before the run lets the job find them in
                // the database.
                Run(Save(domain));

                using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                {
                    ModelRun run = new OperationalDAL(scope).ModelDomain.GetByID(domain.ID).ModelRuns.Single();
                    // Both cases are recorded as hot-start runs; the missing files show up only as
                    // a preparation error.
                    Assert.False(run.ColdStart);
                    // With all 4 modules there is no error. With 1 module the run stores this
                    // message, which starts with a newline.
                    Assert.Equal(stored == 4 ? null : "\n ERROR: Not all Modules that need a restart file have one.", run.DataPreparationError);
                }
            }
        }

        [Fact]
        public void AChildDomainThatFailsItsPreparationStopsTheRunOfItsRoot()
        {
            ModelDomain root = Save(TemplateDomain("root of a failing child"));
            // The child refers to project 999, which this test never saves, so its preparation
            // fails.
            Save(new ModelDomain("failing child", ModelDomain.ModelTypes.MohidWater) { IsLocalDomain = true, LocalProjectID = 999, FatherDomain = root });

            Run(root);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                root = new OperationalDAL(scope).ModelDomain.GetByID(root.ID);
                ModelRun run = root.ModelRuns.Single();
                // The execution error stays null, so the engine was never started for the root.
                Assert.Equal(new[] { "\n ERROR: MOHID project not found.", null }, new[] { run.DataPreparationError, run.ModelExecutionError });
                // No restart file was stored, because the run stopped before execution.
                Assert.Empty(root.RestartFiles);
            }

            // A child with no restart file at the instant of its hot root would start cold in the root's window.
            ModelDomain hotRoot = TemplateDomain("hot root of a cold child");
            // The root's 12 hindcast hours match its 4 restart files at 12 h before today, so the
            // root starts hot.
            hotRoot.HindcastHours = 12;
            foreach (string module in new[] { "Hydrodynamic", "InterfaceSedimentWater", "InterfaceWaterAir", "WaterProperties" })
                hotRoot.AddRestartFile(new RestartFile(DateTime.Today.AddHours(-12), Path.Combine(DatabaseFixture.Temp(), module + ".fin"), module));
            // The child is given no restart files, so it can only start cold.
            ModelDomain coldChild = TemplateDomain("cold child of a hot root");
            // The root is saved first, so the child refers to a stored father when it is saved.
            coldChild.FatherDomain = Save(hotRoot);
            Save(coldChild);

            // Only the root is fired; the child is prepared as part of the root's run.
            Run(hotRoot);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.Equal("\n ERROR: Hotstart time miss match [Child Cold - Father Hot]", new OperationalDAL(scope).ModelDomain.GetByID(hotRoot.ID).ModelRuns.Single().DataPreparationError);
        }

        [Fact]
        public void ConfigurationGivesDefaultsWhenUnreadableKeepsTheFileAndIsReadBackAfterSave()
        {
            // Reads the private static field config by reflection; it holds the cached
            // configuration.
            FieldInfo cache = typeof(OperationalConfiguration).GetField("config", BindingFlags.NonPublic | BindingFlags.Static);
            // The cached value is kept so that the finally block can put it back for the other
            // tests.
            object current = cache.GetValue(null);
            try
            {
                // Clearing the cache makes the next CurrentConfiguration read the file again.
                cache.SetValue(null, null);
                // Overwrites the configuration file with text that cannot be read as a
                // configuration.
                File.WriteAllText(OperationalConfiguration.DefaultConfigFile, "not a configuration");
                OperationalConfiguration defaults = OperationalConfiguration.CurrentConfiguration;
                // Returns defaults: the Quartz cron "0 0 0/6 * * ?" fires at minute 0 of every
                // sixth hour (00:00, 06:00, 12:00, 18:00).
                Assert.Equal("0 0 0/6 * * ?", defaults.CheckAndImportFilesCronExpression);
                // Reading the defaults leaves the unreadable file unchanged.
                Assert.Equal("not a configuration", File.ReadAllText(OperationalConfiguration.DefaultConfigFile));

                defaults.MohidWater = "/opt/mohid/MohidWater.exe";
                // Save writes the defaults with the new engine path over the unreadable file.
                defaults.Save();
                // The cache is cleared again, so the values below come from the saved file.
                cache.SetValue(null, null);
                Assert.Equal("/opt/mohid/MohidWater.exe", OperationalConfiguration.CurrentConfiguration.MohidWater);
                // A value left at its default survives the round trip too.
                Assert.Equal(defaults.GfsServerUrl, OperationalConfiguration.CurrentConfiguration.GfsServerUrl);
            }
            finally
            {
                // The cache is restored even when an assertion fails.
                cache.SetValue(null, current);
            }
        }

        [Fact]
        public void DomainRunRestartAndWatcherQueries()
        {
            var day = new DateTime(2024, 2, 1);
            var local = new ModelDomain("dal local", ModelDomain.ModelTypes.MohidWater) { IsLocalDomain = true };
            // The run covers 1 February 00:00 to 3 February 00:00, that is hours 0 to 48 of the
            // day.
            local.AddModelRun(new ModelRun { StartInstant = day, EndInstant = day.AddDays(2) });
            local.AddRestartFile(new RestartFile(day.AddHours(12), "a.fin", "Hydrodynamic"));
            local.AddRestartFile(new RestartFile(day.AddHours(36), "b.fin", "Hydrodynamic"));
            Save(local);
            // A GFS domain, which the queries below list as remote and not as local.
            Save(new ModelDomain("dal remote", ModelDomain.ModelTypes.GFS));
            // The *.hdf5 watcher belongs to the domain; the *.srh watcher has none.
            Save(new ImportFileFromDrive { Directory = "/dal/hdf", FileFilter = "*.hdf5", ModelDomain = local });
            Save(new ImportFileFromDrive { Directory = "/dal/ts", FileFilter = "*.srh" });
            Save(new ImportedFile("/dal/imported.hdf5"));

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IOperationalDAL dal = new OperationalDAL(scope);
                Assert.Contains("dal local", dal.ModelDomain.GetLocal().Select(d => d.Name));
                Assert.Contains("dal remote", dal.ModelDomain.GetRemote().Select(d => d.Name));
                Assert.DoesNotContain("dal remote", dal.ModelDomain.GetLocal().Select(d => d.Name));
                ModelDomain domain = dal.ModelDomain.GetByName("dal local");

                // The exact window of the run finds it.
                Assert.NotNull(dal.ModelRun.GetByModelDomainAndTimeWindow(domain, day, day.AddDays(2)));
                // A window that matches only part of the run finds nothing.
                Assert.Null(dal.ModelRun.GetByModelDomainAndTimeWindow(domain, day, day.AddDays(1)));
                // A window inside the run finds it.
                Assert.Single(dal.ModelRun.GetByModelDomainAndInTimeWindow(domain, day.AddHours(1), day.AddHours(2)));
                // A window that starts inside the run but runs past its end at 48 h finds nothing.
                Assert.Empty(dal.ModelRun.GetByModelDomainAndInTimeWindow(domain, day.AddHours(40), day.AddHours(50)));
                // Only a.fin, at hour 12, lies between hours 11 and 13; b.fin is at hour 36.
                Assert.Equal(new[] { "a.fin" }, dal.RestartFile.GetByModelDomainAndTime(domain, day.AddHours(11), day.AddHours(13)).Select(r => r.Path));

                // The *.hdf5 watcher is listed among the HDF watchers and not among the series
                // watchers; the *.srh watcher is the other way round.
                Assert.Contains(dal.ImportFileFromLocalDrive.GetAllHDF(), w => w.Directory == "/dal/hdf");
                Assert.DoesNotContain(dal.ImportFileFromLocalDrive.GetAllHDF(), w => w.Directory == "/dal/ts");
                Assert.Contains(dal.ImportFileFromLocalDrive.GetAllTimeSeries(), w => w.Directory == "/dal/ts");
                Assert.NotNull(dal.ImportedFile.GetByName("/dal/imported.hdf5"));
            }
        }

        [Fact]
        public void ResultsAreStoredAfterTheSpinUpAndANewerFileReplacesTheInstantsItRepeats()
        {
            // The first file holds 00:00 to 06:00 with values 0 to 6. The second holds 04:00 to
            // 08:00 with values 100 to 104.
            var day = new DateTime(2024, 1, 1);
            string folder = DatabaseFixture.Temp();
            ModelDomain domain = Save(new ModelDomain("hdf store", ModelDomain.ModelTypes.MohidWater));
            string first = Results(folder, "first.hdf5", "stored level", day, 6, 0);
            string second = Results(folder, "second.hdf5", "stored level", day.AddHours(4), 4, 100);
            // The station gives ExtractTimeseriesIntoDB a point at which to take a series from the
            // second file.
            MonitoringStation station = Save(new MonitoringStation("hdf station", MonitoringStation.MonitoringStationTypes.UserSensor, new Point(15, 5)));

            // The first two hours are spin-up; the second file covers 04:00 to 08:00.
            ModelledHDFFileHandler.InsertHDFFileIntoDB(first, domain, TimeSpan.FromHours(2));
            // Inserted with no spin-up, so all 5 of its instants are stored and replace 04:00 to
            // 06:00 of the first file.
            ModelledHDFFileHandler.InsertHDFFileIntoDB(second, domain);
            ModelledHDFFileHandler.ExtractTimeseriesIntoDB(second, domain);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IOperationalDAL dal = new OperationalDAL(scope);
                IList<HDFDataSet> dataSets = dal.HDFDataset.GetByModelDomain(domain);
                // Hours 2 to 8: the first two hours were dropped as spin-up.
                Assert.Equal(Enumerable.Range(2, 7).Select(h => day.AddHours(h)), dataSets.Select(d => d.DataSetInstant));
                // 02:00 and 03:00 stay with the first file; 04:00 to 08:00 now belong to the
                // second.
                Assert.Equal(new[] { first, first, second, second, second, second, second }, dataSets.Select(d => d.HDFFile.Path));
                Assert.Equal(new[] { "hdf store" }, dal.ModelDomain.GetWithParameter(dataSets[0].Parameter).Select(d => d.Name));
                // At 06:30 the result is 102, the 06:00 field of the second file, and not a value
                // between 102 and 103.
                Assert.Equal(102, ModelledHDFFileHandler.GetModelGridData(dal, domain, dataSets[0].Parameter, day.AddHours(6.5)).Values[0, 0]);
                TimeSeries series = new SharedDAL(scope).MonitoringStation.GetByID(station.ID).TimeSeries.Single();
                // The extracted series holds the 5 values of the second file, 100 to 104.
                Assert.Equal(new[] { 100.0, 101, 102, 103, 104 }, series.Values.OrderBy(v => v.Instant).Select(v => v.Value));
            }

            string export = Path.Combine(folder, "export.hdf5");
            // Exports 03:00 to 05:00 inclusive from the database into a new HDF file.
            ModelledHDFFileHandler.ExtractHdfFileFromDataBase(domain, day.AddHours(3), day.AddHours(5), export, progress, CancellationToken.None);
            using (GridBasedHDFFile hdf = HDFFileHandler.LoadGridBasedHDFFile(export, "/Results", false))
            {
                Assert.Equal(new[] { day.AddHours(3), day.AddHours(4), day.AddHours(5) }, hdf.HDFDataSets.Select(d => d.DataSetInstant));
                // Cell [1, 2] gives 3 from the first file at 03:00, then 100 and 101 from the
                // second file at 04:00 and 05:00.
                Assert.Equal(new[] { 3.0, 100, 101 }, hdf.HDFDataSets.Select(d => hdf.GetGridData(d.FullDataSetPath, hdf.MappingElements[0]).Values[1, 2]));
            }
        }

        [Fact]
        public void NewFilesOfTheWatchedFoldersAreImportedOnce()
        {
            var day = new DateTime(2024, 3, 1);
            // Three separate folders: one watched for HDF files, one watched for series, and one
            // for storage.
            string hdfFolder = DatabaseFixture.Temp(), seriesFolder = DatabaseFixture.Temp(), storage = DatabaseFixture.Temp();
            ModelDomain domain = Save(new ModelDomain("import domain", ModelDomain.ModelTypes.MohidWater));
            // Results for 00:00 to 03:00 on 1 March, 4 instants with values 1 to 4.
            string results = Results(hdfFolder, "results.hdf5", "imported level", day, 3, 1);
            string seriesFile = Path.Combine(seriesFolder, "flow.srh");
            // The series file holds 5 hourly values, 10 to 14, for "import station".
            MOHIDTimeSeriesReader.WriteTimeSeries("import station", new Point(1, 2), new Parameter("imported flow"), null, Hourly(new Parameter("imported flow"), day, 4, 10).Values, seriesFile);
            // The HDF watcher copies files to storage; the series watcher below moves them.
            Save(new ImportFileFromDrive { Directory = hdfFolder, FileFilter = "*.hdf5", FilterByCreationDate = 24, ModelDomain = domain, StorageDirectory = storage, CopyFileToStoreDirectory = true });
            Save(new ImportFileFromDrive { Directory = seriesFolder, FileFilter = "*.srh", FilterByCreationDate = 24, StorageDirectory = storage, MoveFileToStoreDirectory = true });

            IJobDetail job = JobBuilder.Create<ImportFileFromDriveJob>().WithIdentity("import", "tests").Build();
            job.JobDataMap["ProgressStatus"] = new ProgressStatus("import");
            new ImportFileFromDriveJob().Execute(new JobContext { JobDetail = job });
            // The second execution finds the files already recorded, so nothing is imported twice.
            new ImportFileFromDriveJob().Execute(new JobContext { JobDetail = job });

            // Stored files get two yyyyMMdd dates in front of their name, both 20240301 here.
            Assert.True(File.Exists(Path.Combine(storage, "20240301_20240301_results.hdf5")));
            Assert.True(File.Exists(Path.Combine(storage, "20240301_20240301_flow.srh")));
            // The moved series file is no longer in its source folder.
            Assert.False(File.Exists(seriesFile));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                IOperationalDAL dal = new OperationalDAL(scope);
                Assert.NotNull(dal.ImportedFile.GetByName(results));
                // 4 data sets, one per hour, although the job ran twice.
                Assert.Equal(4, dal.HDFDataset.GetByModelDomain(domain).Count);
                // The import creates the station named in the file, with type Sensor.
                MonitoringStation station = new SharedDAL(scope).MonitoringStation.GetByNameAndType("import station", MonitoringStation.MonitoringStationTypes.Sensor);
                Assert.Equal(new[] { 10.0, 11, 12, 13, 14 }, station.TimeSeries.Single().Values.OrderBy(v => v.Instant).Select(v => v.Value));
            }
        }

        [Fact]
        public void AMovedResultsFileIsKeptInTheStorageWhenItsImportFails()
        {
            string hdfFolder = DatabaseFixture.Temp(), storage = DatabaseFixture.Temp();
            ModelDomain domain = Save(new ModelDomain("moved import domain", ModelDomain.ModelTypes.MohidWater));
            // Creates moved.hdf5 in the watched folder; the file name is enough for the asserts
            // below.
            Results(hdfFolder, "moved.hdf5", "moved level", new DateTime(2024, 3, 5), 2, 1);
            // MoveFileToStoreDirectory takes the file out of the watched folder before it is
            // imported.
            Save(new ImportFileFromDrive { Directory = hdfFolder, FileFilter = "*.hdf5", FilterByCreationDate = 24, ModelDomain = domain, StorageDirectory = storage, MoveFileToStoreDirectory = true });
            // A subscriber of the recent events that fails makes the import fail after the move.
            EventHandler failing = (s, e) => { throw new InvalidOperationException("subscriber failed"); };
            // NewEventAdded is static, so the handler is removed in finally to keep it away from
            // the other tests.
            RecentEventsManager.NewEventAdded += failing;
            try
            {
                IJobDetail job = JobBuilder.Create<ImportFileFromDriveJob>().WithIdentity("import moved", "tests").Build();
                // No ProgressStatus is put in the data map for this run.
                new ImportFileFromDriveJob().Execute(new JobContext { JobDetail = job });
            }
            finally
            {
                RecentEventsManager.NewEventAdded -= failing;
            }

            // The file is still in storage under its dated name after the failure.
            Assert.True(File.Exists(Path.Combine(storage, "20240305_20240305_moved.hdf5")));
        }

        [Fact]
        public void AFileOfAWatchedFolderThatHoldsNoSeriesDoesNotStopTheOthers()
        {
            string folder = DatabaseFixture.Temp();
            // The files of a folder come before those of its sub-folders: the unreadable one is met first.
            File.WriteAllText(Path.Combine(folder, "broken.srh"), "no series");
            var flow = new Parameter("watched flow");
            // The readable series, at 2 March 00:00 to 02:00 with values 5 to 7, lies in the
            // sub-folder sub.
            MOHIDTimeSeriesReader.WriteTimeSeries("watched station", new Point(1, 2), flow, null, Hourly(flow, new DateTime(2024, 3, 2), 2, 5).Values, Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName, "flow.srh"));
            // CheckSubDirectory makes the watcher reach the file in sub.
            Save(new ImportFileFromDrive { Directory = folder, FileFilter = "*.srh", CheckSubDirectory = true, FilterByCreationDate = 24 });

            IJobDetail job = JobBuilder.Create<ImportFileFromDriveJob>().WithIdentity("import past a broken file", "tests").Build();
            job.JobDataMap["ProgressStatus"] = new ProgressStatus("import past a broken file");
            new ImportFileFromDriveJob().Execute(new JobContext { JobDetail = job });

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                MonitoringStation station = new SharedDAL(scope).MonitoringStation.GetByNameAndType("watched station", MonitoringStation.MonitoringStationTypes.Sensor);
                // The good file was imported even though the broken one was met before it.
                Assert.Equal(new[] { 5.0, 6, 7 }, station.TimeSeries.Single().Values.OrderBy(v => v.Instant).Select(v => v.Value));
            }
        }

        [Fact]
        public void BoundaryConditionFilesAreFilledFromTheProvidersByPriority()
        {
            var day = new DateTime(2024, 4, 1);
            string folder = DatabaseFixture.Temp();
            var flow = new Parameter("boundary flow");
            var domain = new ModelDomain("boundary domain", ModelDomain.ModelTypes.MohidWater);
            var series = new BoundaryCondition(BoundaryCondition.BoundaryConditionTypes.TimeSeries, domain) { Parameter = flow, TargetFile = Path.Combine(folder, "flow.srh") };
            // The first provider has 22:00 to 03:00; the second only extends it from 04:00 on.
            ModelHandler.AddBoundaryConditionProvider(null, series, new TimeSeriesProvider(Hourly(flow, day.AddHours(-2), 5, 0)));
            // The second provider covers 02:00 to 10:00 with values 100 to 108.
            ModelHandler.AddBoundaryConditionProvider(null, series, new TimeSeriesProvider(Hourly(flow, day.AddHours(2), 8, 100)));
            // An 8 h run, from 00:00 to 08:00.
            var run = new ModelRun { StartInstant = day, EndInstant = day.AddHours(8) };

            // An empty string means the file was written.
            Assert.Equal("", ModelHandler.WriteBoundaryConditionFile(series, run));
            TimeSeries written = TimeSeriesHandler.GetFromASCIIFile(series.TargetFile).Single();
            // 11 instants from 23:00 to 09:00, one hour before the run start and one after its
            // end.
            Assert.Equal(Enumerable.Range(-1, 11).Select(h => day.AddHours(h)), written.Values.Select(v => v.Instant));
            // 23:00 to 03:00 come from the first provider (1 to 5). From 04:00 the second provider
            // takes over (102, 103), and its own 02:00 and 03:00 values are not used.
            Assert.Equal(new[] { 1.0, 2, 3, 4, 5, 102, 103 }, written.Values.Take(7).Select(v => v.Value));
            // A one-day run needs data up to the next midnight, and the second provider stops at
            // 10:00, so the call returns this message.
            Assert.Equal("Insuficient data for boundary domain-boundary flow", ModelHandler.WriteBoundaryConditionFile(series, new ModelRun { StartInstant = day, EndInstant = day.AddDays(1) }));

            // A field boundary condition of a constant value over the domain grid, at the run start and end.
            domain.GridFile = Path.Combine(folder, "grid.dat");
            // The field boundary condition takes its grid from the domain's grid file, so the test
            // writes one first.
            Field(day, 0).SaveAs(domain.GridFile);
            var field = new BoundaryCondition(BoundaryCondition.BoundaryConditionTypes.SpatialTemporal, domain) { Parameter = flow, TargetFile = Path.Combine(folder, "flow.hdf5") };
            field.AddProvider(new ConstantValueFieldProvider { Value = 7 });
            // The constant provider fills the grid at the run start and end only.
            Assert.Equal("", ModelHandler.WriteBoundaryConditionFile(field, run));
            using (GridBasedHDFFile hdf = HDFFileHandler.LoadGridBasedHDFFile(field.TargetFile, "/Results", false))
            {
                Assert.Equal(new[] { run.StartInstant, run.EndInstant }, hdf.HDFDataSets.Select(d => d.DataSetInstant));
                // The last data set holds 7 in cell [1, 2].
                Assert.Equal(7, hdf.GetGridData(hdf.HDFDataSets[1].FullDataSetPath, hdf.MappingElements[0]).Values[1, 2]);
            }
        }

        [Fact]
        public void GfsCycleIsDownloadedFromTheConfiguredServer()
        {
            // The server layout below is built for the cycle the handler will look for.
            DateTime cycle = GfsDownloadHandler.GetResultCyleTime();
            // The site mirrors the server layout: a folder gfs.yyyyMMddHH holding
            // gfs.tHHz.pgrb2.0p50.f000.
            string site = DatabaseFixture.Temp(), name = "gfs.t" + cycle.ToString("HH") + "z.pgrb2.0p50.f000";
            Directory.CreateDirectory(Path.Combine(site, "gfs." + cycle.ToString("yyyyMMddHH")));
            File.WriteAllText(Path.Combine(site, "gfs." + cycle.ToString("yyyyMMddHH"), name), "GRIB2 forecast");

            // Serves the site folder over HTTP on a local port until disposed.
            using (var server = LocalServer.Http(site))
            {
                OperationalConfiguration configuration = OperationalConfiguration.CurrentConfiguration;
                configuration.GfsServerUrl = "http://127.0.0.1:" + server.Port;
                // Saved so that the handler reads the local server URL from the configuration.
                configuration.Save();

                string folder = GfsDownloadHandler.DownloadGfsFiles(DatabaseFixture.Temp(), 0, 2, false);

                // The local cycle folder is named yyyyMMddHH, without the gfs. prefix.
                Assert.Equal(cycle.ToString("yyyyMMddHH"), Path.GetFileName(folder));
                // The downloaded file keeps the served content exactly.
                Assert.Equal("GRIB2 forecast", File.ReadAllText(Path.Combine(folder, name)));
                // The handler writes the OK status into the cycle folder after the download.
                Assert.Equal("STATUS : OK", File.ReadAllText(Path.Combine(folder, "Status.log")));
            }
        }

        [Fact]
        public void AGfsCycleWithAFileNotYetPublishedEndsAtOnceWithoutAFolder()
        {
            DateTime cycle = GfsDownloadHandler.GetResultCyleTime();
            string site = DatabaseFixture.Temp(), storage = DatabaseFixture.Temp();
            // The cycle folder exists but is empty, so the first file cannot be found.
            Directory.CreateDirectory(Path.Combine(site, "gfs." + cycle.ToString("yyyyMMddHH")));

            using (var server = LocalServer.Http(site))
            {
                OperationalConfiguration configuration = OperationalConfiguration.CurrentConfiguration;
                configuration.GfsServerUrl = "http://127.0.0.1:" + server.Port;
                configuration.Save();

                // Each round retries the missing file at once instead of waiting for the download timeout.
                string result = null;
                // A background thread, so that a hung download cannot keep the test process alive.
                var download = new Thread(() => result = GfsDownloadHandler.DownloadGfsFiles(storage, 0, 2, false)) { IsBackground = true };
                download.Start();

                // Join waits at most 60 s and returns false if the retries do not finish by then.
                Assert.True(download.Join(TimeSpan.FromSeconds(60)));
                Assert.Equal("Maximum of retry exceeded", result);
                // No cycle folder is left in storage after the failure.
                Assert.False(Directory.Exists(Path.Combine(storage, cycle.ToString("yyyyMMddHH"))));
            }
        }

        [Fact]
        public void ManagerSchedulesTheLocalRootDomainsAndTheFileImport()
        {
            // A cron for the year 2099, so the domains are scheduled but never fire during the
            // test.
            var root = Save(new ModelDomain("managed root", ModelDomain.ModelTypes.MohidWater) { IsLocalDomain = true, EnableScheduling = true, CronExpression = "0 0 0 1 1 ? 2099" });
            // A child with scheduling enabled; only root domains are scheduled.
            Save(new ModelDomain("managed child", ModelDomain.ModelTypes.MohidWater) { IsLocalDomain = true, EnableScheduling = true, CronExpression = "0 0 0 1 1 ? 2099", FatherDomain = root });
            // EnableScheduling is not set, so this domain is not scheduled.
            Save(new ModelDomain("managed off", ModelDomain.ModelTypes.MohidWater) { IsLocalDomain = true, CronExpression = "0 0 0 1 1 ? 2099" });
            OperationalConfiguration configuration = OperationalConfiguration.CurrentConfiguration;
            // The import job fires every second. The saved change stays in effect for later tests.
            configuration.CheckAndImportFilesCronExpression = "* * * * * ?";
            configuration.Save();

            ModelManager.Instance.StartModels();
            try
            {
                // Polls up to 100 times at 100 ms, about 10 s, until the import job reports a run.
                for (int i = 0; i < 100 && !ModelManager.Instance.GetStatusDescription().Contains("Import Files From Drive: WasExecuted"); i++)
                    Thread.Sleep(100);
                string description = ModelManager.Instance.GetStatusDescription();
                Assert.Contains("Import Files From Drive: WasExecuted", description);
                Assert.Contains("managed root: Scheduled", description);
                Assert.DoesNotContain("managed child", description);
                Assert.DoesNotContain("managed off", description);
            }
            finally
            {
                // Stopped in finally, so the scheduler does not keep running after a failed
                // assertion.
                ModelManager.Instance.StopModels();
            }
        }

        [Fact]
        public void OperationalPluginStartsAndStopsThroughThePluginContract()
        {
            // MEF finds exactly one IServerPlugin export in the plugin's assembly.
            IServerPlugin plugin = new CompositionContainer(new AssemblyCatalog(typeof(OperationalModellingPlugin).Assembly)).GetExportedValues<IServerPlugin>().Single();

            Assert.True(plugin.Start());
            // A second Start while running returns false.
            Assert.False(plugin.Start());
            PluginDetails details = plugin.GetPluginDetails();
            Assert.Equal("Running", details.PluginStatus);
            // The plugin description includes the file import job.
            Assert.Contains("Import Files From Drive", details.PluginDescription);
            Assert.True(plugin.Stop());
            // Stop returns false once the plugin is already stopped, and the status is back to
            // Idle.
            Assert.False(plugin.Stop());
            Assert.Equal(ServerPluginStatus.Idle, plugin.GetStatus());
        }
    }
}
