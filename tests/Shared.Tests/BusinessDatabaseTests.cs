/*
 * Exercises business-layer code that stores or reads the database: merging a best series into a
 * station's stored series, creating parameters by name, reading HDF grids for a stored parameter,
 * recent files and events, and report views. The collection attribute makes every class in "Shared
 * database" use one DatabaseFixture, and xUnit runs those classes one after another rather than in
 * parallel. Rows written by one test stay for the others, so each test uses its own station and
 * parameter names. Hourly builds a series in memory, and SaveStation stores a parameter and a
 * station that holds a copy of that series' values.
 */
using System;
using System.Linq;
using CalviNor.Shared.Business;
using CalviNor.Shared.Business.Views;
using CalviNor.Shared.DAL;
using CalviNor.Shared.Domain;
using NetTopologySuite.Geometries;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace Shared.Tests
{
    /// <summary>
    /// The manager builds its session factory once from the connection string, so every database test class
    /// shares one database.
    /// </summary>
    [CollectionDefinition("Shared database")]
    public class SharedDatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }

    /// <summary>Jobs of the shared business layer that store or read the database.</summary>
    [Collection("Shared database")]
    public class BusinessDatabaseTests
    {
        /// <summary>
        /// Gives hours values one hour apart from start, with value + h at hour h; for example,
        /// Hourly(flow, day, 72, 0) holds 0 to 71 at hours 0 to 71.
        /// </summary>
        static TimeSeries Hourly(Parameter parameter, DateTime start, int hours, double value)
        {
            var ts = new TimeSeries(parameter, TimeSeries.TimeSeriesTypes.Hourly);
            for (int h = 0; h < hours; h++)
                ts.AddSeriesValue(new TimeSeriesValue(start.AddHours(h), value + h));
            return ts;
        }

        /// <summary>
        /// The series passed in is not attached to the station; its values go into a new series at
        /// the station's location, and the parameter is saved first in the same scope.
        /// </summary>
        static MonitoringStation SaveStation(string name, Parameter parameter, TimeSeries series)
        {
            var station = new MonitoringStation(name, MonitoringStation.MonitoringStationTypes.Hydrometric, new Point(-9, 39));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(parameter);
                var ts = new TimeSeries(parameter, station.Location, TimeSeries.TimeSeriesTypes.Hourly);
                ts.AddSeriesValues(series.Values);
                station.AddTimeSeries(ts);
                scope.Save(station);
            }
            return station;
        }

        [Fact]
        public void BestSeriesReplacesTheStoredValuesItOverlaps()
        {
            var day = new DateTime(2023, 4, 1);
            var flow = new Parameter("best flow", "Best flow");
            // The station starts with 72 stored values, 0 to 71 at hours 0 to 71.
            var station = SaveStation("Best", flow, Hourly(flow, day, 72, 0));

            // After a 24 h spin-up the new values replace everything stored from then on.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                TimeSeriesHandler.BestTimeSeriesToDataBase(scope, station, Hourly(flow, day.AddHours(12), 48, 1000), TimeSpan.FromHours(24));
            // Without a spin-up only the stored values inside the new range are replaced.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                TimeSeriesHandler.BestTimeSeriesToDataBase(scope, new SharedDAL(scope).MonitoringStation.GetByID(station.ID), Hourly(flow, day.AddHours(2), 2, 500));
            // A station that is not stored is refused without an exception.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                TimeSeriesHandler.BestTimeSeriesToDataBase(scope, new MonitoringStation("unsaved"), Hourly(flow, day, 1, 0), TimeSpan.Zero);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                // Single shows that the three merges kept one series for the parameter rather than
                // adding new ones.
                var values = new SharedDAL(scope).MonitoringStation.GetByID(station.ID).TimeSeries.Single().Values.OrderBy(v => v.Instant).ToList();
                // Hours 2 and 3 hold 500 and 501 from the merge without a spin-up, while its
                // neighbours keep their stored values.
                Assert.Equal(new[] { 0.0, 1, 500, 501, 4 }, values.Take(5).Select(v => v.Value));
                // The first merge started at hour 12 with a 24 h spin-up, so hour 35 keeps the
                // stored 35 and hour 36 carries 1000 + 24 = 1024.
                Assert.Equal(new[] { 35.0, 1024 }, values.Where(v => v.Instant >= day.AddHours(35)).Take(2).Select(v => v.Value));
                // That merge ended at hour 59 and the stored hours 60 to 71 are gone, so
                // everything from hour 36 on was replaced.
                Assert.Equal(day.AddHours(59), values.Last().Instant);
            }

            // A series of a model domain is found again by its domain, so a second insertion replaces its values.
            for (int run = 0; run < 2; run++)
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    // Run 0 stores 0 and 1, and run 1 stores 10 and 11 at the same two hours; the
                    // assertion below finds a single "estuary" series holding only 10 and 11.
                    var modelled = Hourly(flow, day, 2, 10 * run);
                    modelled.ModelDomainName = "estuary";
                    TimeSeriesHandler.BestTimeSeriesToDataBase(scope, new SharedDAL(scope).MonitoringStation.GetByID(station.ID), modelled);
                }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.Equal(new[] { 10.0, 11 }, new SharedDAL(scope).MonitoringStation.GetByID(station.ID).TimeSeries.Single(t => t.ModelDomainName == "estuary").Values.OrderBy(v => v.Instant).Select(v => v.Value));
        }

        [Fact]
        public void ParametersAreCreatedOnceByName()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                // Looking up by a name string and by a new Parameter with that name must return
                // the very same instance, and it carries a database ID.
                var created = ParameterManager.Instance.CheckParameterExistenceInDb(scope, "created once");
                Assert.Same(created, ParameterManager.Instance.CheckParameterExistenceInDb(scope, new Parameter("created once")));
                Assert.NotEqual(0, created.ID);
            }
            string x, y;
            // The x and y names are the base name with " U" and " V" appended.
            ParameterManager.Instance.TranslateXYNames("velocity", out x, out y);
            Assert.Equal(new[] { "velocity U", "velocity V" }, new[] { x, y });
            // Adding with no scope a parameter that already carries an ID must throw
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => ParameterManager.Instance.AddParameterToDatabase(null, new Parameter("p") { ID = 3 }));
        }

        [Fact]
        public void GridOfAnHDFFileIsFoundForTheStoredParameterAtTheInstant()
        {
            var instant = new DateTime(2023, 5, 1, 12, 0, 0);
            // A 2 by 2 grid stamped with the instant; only cell [1, 1] is set, so the value read
            // back identifies the right cell.
            var data = new GridData(Grid.BuildConstantGrid(0, 0, 0, 1, 1, 2, 2, 1, null)) { Instant = instant };
            data.Values[1, 1] = 7;
            string file = FileTests.Temp(".hdf5");
            HDFFileHandler.WriteGridBasedHDFFile(file, new Parameter("salinity"), new[] { data }, data);

            // The parameter is the stored one of another session, as the coastal-risk job passes it.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var salinity = ParameterManager.Instance.CheckParameterExistenceInDb(scope, new Parameter("salinity"));
                // The grid is found for the exact instant written, and an hour later there is no
                // grid, so null is returned.
                Assert.Equal(7, HDFFileHandler.GetGridDataFromHDFFile(file, salinity, instant).Values[1, 1]);
                Assert.Null(HDFFileHandler.GetGridDataFromHDFFile(file, salinity, instant.AddHours(1)));
            }
        }

        [Fact]
        public void RecentFilesAndEventsAreStored()
        {
            var manager = RecentFileManager.Instance;
            int changes = 0;
            manager.RecentFileListChanged += (s, e) => changes++;
            // The third path differs from the first only in letter case and has another type.
            manager.AddFile("/data/a.dat", FileTypes.File2D);
            manager.AddFile("/data/b.hdf5", FileTypes.HDFFile, FileSubTypes.HDFGridData);
            manager.AddFile("/DATA/A.dat", FileTypes.GridFile);

            // The File2D entry keeps its original path and type, and the type list is matched as a
            // set.
            Assert.Equal(new[] { "/data/a.dat" }, manager.GetFilesByType(FileTypes.File2D).Select(f => f.FullPath));
            Assert.Equal(new[] { "/data/a.dat", "/data/b.hdf5" }, manager.GetFilesByType(new[] { FileTypes.File2D, FileTypes.HDFFile }).Select(f => f.FullPath));
            // The event fires on all three adds, including the one that matched an existing path.
            Assert.Equal(3, changes);
            manager.RemoveFile(manager.GetFilesByTypeAndSubType(FileTypes.HDFFile, FileSubTypes.HDFGridData).Single());
            // After the removal only the first path is stored, so the differently cased path never
            // became a row of its own.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.Equal(new[] { "/data/a.dat" }, new SharedDAL(scope).RecentFile.GetAll().Select(f => f.FullPath));
            manager.ClearAllRecentFiles();
            Assert.Empty(manager.GetFilesByType(FileTypes.File2D));

            bool raised = false;
            // NewEventAdded is static, and this handler stays subscribed for the rest of the
            // process.
            RecentEventsManager.NewEventAdded += (s, e) => raised = true;
            RecentEventsManager.LogEvent("file imported");
            Assert.True(raised);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope(false))
                Assert.Contains("file imported", new SharedDAL(scope).HistoryRecentEvent.GetAll().Select(h => h.Description));
        }

        [Fact]
        public void ReportViewsReadStationsParametersAndValues()
        {
            var day = new DateTime(2023, 6, 1);
            var level = new Parameter("report level", "Report level") { Units = "m" };
            // Stored values are 2, 3 and 4 at hours 0, 1 and 2.
            var station = SaveStation("Report", level, Hourly(level, day, 3, 2));

            var view = new TimesseriesValuesByMonitoringStationView { MonitoringStationID = station.ID, ShowDetectionLimit = true };
            // Asking for hours 1 to 2 returns both 3 and 4, so the range includes both ends.
            view.CalculateModel(day.AddHours(1), day.AddHours(2));

            Assert.Equal("Report", view.MonitoringStation);
            // Each row is the parameter's display name and its value formatted with two decimals
            // after a comma.
            Assert.Equal(new[] { "Report level 3,00", "Report level 4,00" }, view.SeriesValues.Select(v => v.Parameter + " " + v.ValueFormatted));
            Assert.Contains("Report level", new ParameterViewForWeb().GetAll().Select(p => p.DisplayName));
            Assert.Equal(new[] { "Report" }, new MSViewForWeb().GetByParameter(level.ID).Select(s => s.Name));
            // No moving series exists for this station and parameter, so null comes back.
            Assert.Null(new MovingTimeSeriesWeb().GetByParameterAndStation(level.ID, station.ID));
        }
    }
}
