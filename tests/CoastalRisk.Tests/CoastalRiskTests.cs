/*
 * Exercises the coastal risk business layer end to end against a shared database: vessel risk
 * rating by water zone, the scheduled calculation job, shoreline parsing from a sensitivity map
 * and its sync with stored shorelines, a drift model run, oil spill track severity and vessel
 * position import. Each test builds its world through CoastalWorld, which writes shorelines, model
 * fields and vessels to the database and sets fields of the static
 * Configuration.CurrentConfiguration. The tests then call the handlers and check either their
 * return values or what they stored, read back in a new session scope.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CalviNor.CoastalRisk.Business;
using CalviNor.CoastalRisk.DAL;
using CalviNor.CoastalRisk.Domain;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using CalviNor.VehicleTracking.DAL;
using GeoAPI.Geometries;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;
using Configuration = CalviNor.CoastalRisk.Business.Configuration;

namespace CoastalRisk.Tests
{
    /// <summary>
    /// The tests of one xUnit collection never run in parallel with each other, which matters here
    /// because they share the database and the static configuration.
    /// </summary>
    [Collection("Database")]
    public class CoastalRiskTests
    {
        /// <summary>
        /// No handler is attached to this Progress, so the progress reports of the handlers go
        /// nowhere.
        /// </summary>
        static readonly IProgress<Tuple<int, string>> progress = new Progress<Tuple<int, string>>();

        [Fact]
        public void VesselRiskIsRatedByWaterZoneFromTheModelFields()
        {
            // The vessels are placed five minutes before this instant, and Forcing stores model
            // fields an hour on either side of it, so the instant falls inside the stored fields.
            var instant = new DateTime(2021, 6, 1, 12, 0, 0);
            var configuration = CoastalWorld.Settings();
            CoastalWorld.Coast("Coast", 3, 4);
            CoastalWorld.Forcing(instant);
            CoastalWorld.Cargo("263500001", -9.05, 38.5, instant.AddMinutes(-5));
            CoastalWorld.Cargo("263500002", -9.3, 38.0, instant.AddMinutes(-5));

            IList<VesselRisk> risks;
            CoastalRiskHandler.DetermineVesselRisk(instant, false, configuration, progress, CancellationToken.None, out risks);

            // Shallow water, 4.4 km from the coast: the current (0.8), wind (1.2), proximity (2.0) and cargo (2.0) factors.
            var shallow = risks.Single(r => r.Vessel.UniqueIdentification == "263500001");
            Assert.Equal(VesselRisk.VesselPositionTypes.ShallowWater, shallow.VesselPositionType);
            // The expected value works out to 1.9e-7 × 0.8 × 1.2 × 10 × 8760 × 2 × 2 ≈ 0.06391,
            // compared to 12 decimal places.
            Assert.Equal(1.9e-7 * 0.8 * 1.2 * CoastalWorld.Speed * 8760 * 2.0 * 2.0, shallow.ProbabilityValueCollisionShipToShip, 12);
            // A vessel rated as being in shallow water is expected to get no foundering
            // probability.
            Assert.Equal(0, shallow.ProbabilityValueFoundering);
            // Deep water, 26 km from the coast: the proximity band 0.8 and the 3 m waves band 1.0 for foundering.
            var deep = risks.Single(r => r.Vessel.UniqueIdentification == "263500002");
            Assert.Equal(VesselRisk.VesselPositionTypes.DeepWater, deep.VesselPositionType);
            // The expected value works out to 49.5e-9 × 0.8 × 1.0 × 10 × 8760 × 3.606 ≈ 0.012509.
            Assert.Equal(49.5e-9 * 0.8 * 1.0 * CoastalWorld.Speed * 8760 * 3.606, deep.ProbabilityValueFoundering, 12);
            // The expected values are about 0.3996 × 7.1701 + 1.9285 ≈ 4.7937 here and 0.3996 ×
            // 4.8675 + 1.9285 ≈ 3.8736 on the next line.
            Assert.Equal(0.3996 * Math.Log(1300) + 1.9285, deep.SeverityIndexFounderingNonModelled, 9);
            Assert.Equal(0.3996 * Math.Log(130) + 1.9285, deep.SeverityIndexDriftGroundingNonModelled, 9);
            // This vessel is expected to get no port-collision probability.
            Assert.Equal(0, deep.ProbabilityValuePortCollision);
        }

        [Fact]
        public void VesselRiskTakesTheWaterZoneOfTheConfigurationItIsGiven()
        {
            var instant = new DateTime(2021, 6, 5, 12, 0, 0);
            CoastalWorld.Settings();
            CoastalWorld.Coast("Coast", 3, 4);
            CoastalWorld.Forcing(instant);
            CoastalWorld.Cargo("263510001", -9.3, 38.0, instant.AddMinutes(-5));
            // A configuration loaded from a file, as Risk on Demand loads one, whose shallow-water zone reaches the vessel.
            string file = Path.Combine(Temp.Folder(), "CoastalRisk.xml");
            // Serializing and then deserializing gives a separate Configuration, so the zone
            // change below touches only the loaded copy and not CurrentConfiguration.
            Configuration.Serialize(file, Configuration.CurrentConfiguration);
            var loaded = Configuration.Deserialize(file);
            // Reading Box as in CoastalWorld.Settings, this zone spans longitudes -9.5 to -9.0,
            // which covers the vessel at -9.3.
            loaded.PathToShapeFileShallowWaterFile = Shapefile.Write(Path.Combine(Temp.Folder(), "wide"), "Name", new[] { "wide" }, Shapefile.Box(-9.5, 37.5, 0.5, 2));

            CoastalRiskHandler.DetermineVesselRisk(instant, false, loaded, progress, CancellationToken.None, out IList<VesselRisk> risks);

            // With CurrentConfiguration's 0.1-degree strip, -9.3 rates as DeepWater, as in the
            // first test, so ShallowWater here shows that the passed configuration was used.
            Assert.Equal(VesselRisk.VesselPositionTypes.ShallowWater, risks.Single(r => r.Vessel.UniqueIdentification == "263510001").VesselPositionType);
        }

        [Fact]
        public void ScheduledJobStoresVesselRisksAndTheRiskOfTheMapShorelines()
        {
            // DateTime.Now is used because the job receives no instant; the stored records are
            // then looked up within one second of it.
            var now = DateTime.Now;
            var configuration = CoastalWorld.Settings();
            // The map's only shoreline, "New Shore", is absent from the database, where Coast
            // leaves "Stored Shore" as the only active shoreline.
            configuration.PathToFileKml = CoastalWorld.Kml(Tuple.Create("New Shore", "3,5", "4"));
            CoastalWorld.Coast("Stored Shore", 3, 4);
            CoastalWorld.Forcing(now);
            CoastalWorld.Cargo("263600001", -9.05, 38.5, now.AddMinutes(-1));

            // The job is run directly with a null argument.
            new CoastalRiskCalculationJob().Execute(null);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new CoastalRiskDAL(scope);
                var risk = dal.VesselRisk.GetByTimeWindow(now.AddSeconds(-1), now.AddSeconds(1)).Single();
                Assert.Equal("263600001", risk.Vessel.UniqueIdentification);
                // The shoreline of the map is new to the database: it is stored with its risk.
                var shoreRisk = dal.GeoLocationRisk.GetByTimeWindow(now.AddSeconds(-1), now.AddSeconds(1)).Single();
                Assert.Equal("New Shore", shoreRisk.GeoLocation.Name);
                // The stored shoreline risk is expected to exceed the configured minimum,
                // MinVesselGeoLocationRisk.
                Assert.True(shoreRisk.GeoLocationRiskValueNonModelled > configuration.MinVesselGeoLocationRisk);
            }
        }

        [Fact]
        public void MapShorelinesAreParsedAndSyncedWithTheStoredOnes()
        {
            // "Old Shore" starts out as the only active shoreline, so the sync has to deactivate
            // it.
            CoastalWorld.Coast("Old Shore", 1, 1);
            var kml = CoastalWorld.Kml(Tuple.Create("Shore A", "3,5", "4"), Tuple.Create("Shore B", "2", "5"));
            Configuration.CurrentConfiguration.PathToFileKml = kml;

            // This parses the first map, before PathToFileKml is pointed at the second, so the
            // asserts on parsed refer to Shore A and Shore B.
            var parsed = KMLHandler.ParseKMLfile(kml);
            GeoLocationHandler.ActivateGeoLocations();
            // The second map keeps only Shore A, with a new environmental index of 6.
            Configuration.CurrentConfiguration.PathToFileKml = CoastalWorld.Kml(Tuple.Create("Shore A", "6", "4"));
            GeoLocationHandler.ActivateGeoLocations();

            Assert.Equal(new[] { "Shore A", "Shore B" }, parsed.Select(p => p.Name));
            // The comma-decimal index "3,5" is expected to read as 3.5, and the ecological index,
            // which the map does not carry, as 0.
            Assert.Equal(new[] { 3.5, 4, 0 }, new[] { parsed[0].EnvironmentalIndex, parsed[0].SocioEconomicIndex, parsed[0].EcologicalIndex });
            // The description written by Kml pads the name with 32 characters before it and 30
            // after it, and the parser is expected to return only the name.
            Assert.Equal("Shore A", parsed[0].Description);
            Assert.Equal(2, ((ILineString)parsed[0].Geometry).NumPoints);
            // A missing file gives null, while a malformed one throws, as the test
            // AnUnreadableMapFileIsPassedToTheCaller checks.
            Assert.Null(KMLHandler.ParseKMLfile(kml + ".missing"));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var active = new CoastalRiskDAL(scope).GeoLocation.GetAllActiveGeoLocation();
                Assert.Equal("Shore A", active.Single().Name);
                // After the two syncs only Shore A stays active, and it is expected to hold both
                // of its index sets, 3.5 and 6, not only the latest.
                Assert.Equal(new[] { 3.5, 6 }, active.Single().GeoLocationIndexes.Select(i => i.EnvironmentalIndex).OrderBy(x => x));
            }
        }

        [Fact]
        public void MapShorelinesOfOneNameAreStoredOnceAndSyncedAgain()
        {
            Configuration.CurrentConfiguration.PathToFileKml = CoastalWorld.Kml(Tuple.Create("Twin Shore", "3,5", "4"), Tuple.Create("Twin Shore", "2", "5"));

            // The sync is run twice so that the second run also has to find the single stored
            // "Twin Shore" and not add another.
            GeoLocationHandler.ActivateGeoLocations();
            GeoLocationHandler.ActivateGeoLocations();

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal("Twin Shore", new CoastalRiskDAL(scope).GeoLocation.GetAllActiveGeoLocation().Single().Name);
        }

        [Fact]
        public void AnUnreadableMapFileIsPassedToTheCaller()
        {
            string kml = Path.Combine(Temp.Folder(), "broken.kml");
            // The document is cut off, so it is not well-formed XML.
            File.WriteAllText(kml, "<kml><Document>");

            Assert.ThrowsAny<Exception>(() => KMLHandler.ParseKMLfile(kml));
        }

        [Fact]
        public void DriftModelRunWritesItsInputsRunsTheEngineAndArchivesTheRun()
        {
            var start = new DateTime(2021, 6, 2, 12, 20, 0);
            string root = Temp.Folder(), data = Path.Combine(root, "data"), exe = Path.Combine(root, "exe");
            Directory.CreateDirectory(data);
            Directory.CreateDirectory(exe);
            // These template files carry placeholder dates that the run is expected to overwrite.
            File.WriteAllLines(Path.Combine(data, "Model_1.dat"), new[] { "START : 2000 1 1 0 0 0", "END : 2000 1 1 0 0 0", "DT : 60" });
            File.WriteAllLines(Path.Combine(data, "Lagrangian_x.dat"), new[] { "<BeginGeneralKeywords>", "OIL : 1", "<EndGeneralKeywords>",
                "<BeginOrigin>", "ORIGIN_NAME : x", "POSITION_COORDINATES : 0 0", "OIL_TIMESERIE : x", "EMISSION_SPATIAL : Point", "<EndOrigin>" });
            // The input paths are relative to the exe folder, which is why data and exe are
            // sibling folders under root.
            File.WriteAllLines(Path.Combine(exe, "Nomfich.dat"), new[] { "IN_MODEL : ../data/Model_1.dat", "PARTIC_DATA : ../data/Lagrangian_1.dat" });
            // The engine executable is copied four levels up from the test output folder, under
            // the file name this run uses.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "build", "MohidEngine.exe"), Path.Combine(exe, "MOHIDWater_release_single.exe"));
            var bathymetry = new GridData(Grid.BuildConstantGrid(-10, 37, 0, 0.5, 0.5, 4, 6, 4, null));
            for (int i = 0; i < 6; i++) for (int j = 0; j < 4; j++) { bathymetry.Values[i, j] = 50; bathymetry.Mapping[i, j] = true; }
            Directory.CreateDirectory(Path.Combine(root, "GeneralData", "Batim"));
            bathymetry.SaveAs(Path.Combine(root, "GeneralData", "Batim", "Portugal_20080707Final.dat"));
            // Both vessels report 25 minutes before the start; the second, at longitude -20, is
            // expected to be left out, because only one origin is written.
            CoastalWorld.Cargo("263700001", -9.3, 38.3, start.AddMinutes(-25));
            CoastalWorld.Cargo("263700002", -20, 38.3, start.AddMinutes(-25));
            var configuration = new Configuration();
            configuration.ConfigurationInitialize();
            configuration.ModelRootDirectory = configuration.WorkingModelRootDirectory = root;
            configuration.CustomStorageDirectory = Path.Combine(root, "ModelRuns");

            LagrangianModelHandler.RunModelFromDataBase(start, configuration, progress, CancellationToken.None);

            var model = File.ReadAllText(Path.Combine(data, "Model_1.dat"));
            // The run starting at 12:20 is expected to start its model at 12:00 and end it a day
            // later.
            Assert.Contains("2021 06 02 12 00 00", model);
            Assert.Contains("2021 06 03 12 00 00", model);
            // Spaces are removed so that the checks below do not depend on how "KEY : value" is
            // spaced.
            var lagrangian = File.ReadAllLines(Path.Combine(data, "Lagrangian_1.dat")).Select(l => l.Replace(" ", "")).ToList();
            Assert.Equal(new[] { "ORIGIN_NAME:263700001" }, lagrangian.Where(l => l.StartsWith("ORIGIN_NAME")));
            Assert.Equal(new[] { "OIL_TIMESERIE:263700001" }, lagrangian.Where(l => l.StartsWith("OIL_TIMESERIE")));
            Assert.Single(lagrangian, l => l.StartsWith("POSITION_COORDINATES"));
            Assert.Contains("SUCCESSFUL : 1", File.ReadAllText(Path.Combine(exe, "Error_and_Messages_1.log")));
            // Unlike the model dates, the archive names carry the unrounded start of 12:20:00.
            Assert.Single(Directory.GetFiles(configuration.CustomStorageDirectory, "Result_Files_20210602-122000.zip"));
            Assert.Single(Directory.GetFiles(configuration.CustomStorageDirectory, "Input_Files_20210602-122000.zip"));
        }

        [Fact]
        public void DriftModelRunWritesTheOriginCoordinatesWithADecimalPointUnderACommaCulture()
        {
            var start = new DateTime(2021, 6, 4, 12, 20, 0);
            string root = Temp.Folder(), data = Path.Combine(root, "data");
            Directory.CreateDirectory(data);
            File.WriteAllLines(Path.Combine(data, "Model_1.dat"), new[] { "START : 2000 1 1 0 0 0", "END : 2000 1 1 0 0 0" });
            File.WriteAllLines(Path.Combine(data, "Lagrangian_x.dat"), new[] { "<BeginGeneralKeywords>", "<EndGeneralKeywords>",
                "<BeginOrigin>", "ORIGIN_NAME : x", "POSITION_COORDINATES : 0 0", "<EndOrigin>" });
            var bathymetry = new GridData(Grid.BuildConstantGrid(-10, 37, 0, 0.5, 0.5, 4, 6, 4, null));
            for (int i = 0; i < 6; i++) for (int j = 0; j < 4; j++) { bathymetry.Values[i, j] = 50; bathymetry.Mapping[i, j] = true; }
            Directory.CreateDirectory(Path.Combine(root, "GeneralData", "Batim"));
            bathymetry.SaveAs(Path.Combine(root, "GeneralData", "Batim", "Portugal_20080707Final.dat"));
            CoastalWorld.Cargo("264630001", -9.3, 38.3, start.AddMinutes(-25));
            var configuration = new Configuration();
            configuration.ConfigurationInitialize();
            configuration.ModelRootDirectory = configuration.WorkingModelRootDirectory = root;
            configuration.CustomStorageDirectory = Path.Combine(root, "ModelRuns");
            var culture = Thread.CurrentThread.CurrentCulture;
            // pt-PT uses a comma as its decimal separator; the finally block puts the thread's
            // culture back so that later tests on the thread are not affected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
            try
            {
                LagrangianModelHandler.RunModelFromDataBase(start, configuration, progress, CancellationToken.None);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            var coordinates = File.ReadAllLines(Path.Combine(data, "Lagrangian_1.dat")).Single(l => l.StartsWith("POSITION_COORDINATES"));
            // The coordinates are expected with six decimals and a point separator, whatever the
            // current culture.
            Assert.Equal(new[] { "-9.300000", "38.300000" }, coordinates.Split(':')[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void OilSpillTrackGivesTheHeaviestShorelineMassPerMetreOfCoast()
        {
            CoastalWorld.Coast("Coast", 3, 4);
            var lines = new List<string> { "OIL SPILL", "Name: 263800001", "Latitude: 38.5", "Longitude: -9.05", "Volume: 100", "Date: 2021.06.01.12.00.00.",
                "Density: 900", "OilType: Crude", "API: 30", "InitialMass: 1000", "", "PARTICLES" };
            // The fields of a particle line are, in order: id, hours, latitude 38.5, longitude
            // -9.01, status, then 0 and the mass, followed by fixed values.
            Func<int, int, double, int, string> particle = (id, status, hours, mass) =>
                id + " " + hours + " 38.5 -9.01 " + status + " 0 " + mass + " 0 0 0 1 900 0 0 0 0 1";
            // Three time steps, each given as a particle count followed by that many particle
            // lines, with statuses 110, 999 and 510 and different masses per step.
            lines.AddRange(new[] { "2", particle(1, 110, 1, 10), particle(2, 110, 1, 20) });
            lines.AddRange(new[] { "2", particle(3, 110, 2, 40), particle(4, 999, 2, 50) });
            lines.AddRange(new[] { "2", particle(5, 510, 3, 25), particle(6, 110, 3, 25) });
            string file = Path.Combine(Temp.Folder(), "263800001.tro");
            // The lines are joined with CRLF, and the file ends with one.
            File.WriteAllText(file, string.Join("\r\n", lines) + "\r\n");

            double severity = OilSpillHandler.ReadingFileContent(file, 2);

            // The expected severity is 2 × 50 / 1000 (a mass of 50 out of the InitialMass of
            // 1000), divided by the coast's length as GPSUtility measures the line from latitude
            // 37.5 to 39.5.
            Assert.Equal(2 * (50 / 1000.0) / GPSUtility.CalculateDistanceAlongGPSLine((ILineString)CoastalWorld.CoastLine), severity, 12);
        }

        [Fact]
        public void VesselPositionFileIsImportedForTheVesselsOfRiskTypes()
        {
            // The ship-details address is set to a local port and the wait after a download
            // request to 0 before the import runs.
            CalviNor.VehicleTracking.Business.Configuration.CurrentConfiguration.MarineTrafficShipDetailsUrl = "http://127.0.0.1:9/";
            CalviNor.VehicleTracking.Business.Configuration.CurrentConfiguration.ThreadSleepTimeAfterDownloadRequest = 0;
            string file = Path.Combine(Temp.Folder(), "positions.csv");
            // The two rows of 263900001 differ in their sixth field, 0 and 1, and in their times,
            // 10:00 and 10:10.
            File.WriteAllLines(file, new[] { "263900001,-9.1,38.1,12.5,90,0,2021-06-03 10:00:00,100,20,5000", "263900001,-9.2,38.2,12,95,1,2021-06-03 10:10:00,100,20,5000",
                "263900002,-9.3,38.3,5,10,5,2021-06-03 10:00:00,50,10,0" });

            var views = CoastalRiskHandler.ParseVesselPositionFromFile(file, progress, CancellationToken.None);
            // Only 263900001 is given the Cargo type, so 263900002 keeps whatever type the parser
            // set.
            foreach (var view in views.Where(v => v.MMSI == "263900001")) view.VesselType = CalviNor.VehicleTracking.Domain.Vessel.VesselTypes.Cargo;
            Assert.True(CoastalRiskHandler.InsertVesselPositionViewIntoDatabase(views, progress, CancellationToken.None));

            // A missing file gives an empty result rather than an exception.
            Assert.Empty(CoastalRiskHandler.ParseVesselPositionFromFile(file + ".missing", progress, CancellationToken.None));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new VehicleTrackingDAL(scope);
                var positions = dal.VehiclePosition.GetByVehicle(dal.Vessel.GetVesselByMMSI("263900001"));
                // The asserts expect the 10:10 row, whose sixth field is 1, to come first and read
                // as Anchored, and the 10:00 row to read as Underway.
                Assert.Equal(new[] { "Anchored", "Underway" }, positions.Select(p => p.VehicleStatusType.ToString()));
                Assert.Equal(new[] { -9.2, 38.2, 12, 95 }, new[] { positions[0].Longitude, positions[0].Latitude, positions[0].Speed, positions[0].Course });
                // The vessel that was not set to Cargo is expected not to be stored.
                Assert.Null(dal.Vessel.GetVesselByMMSI("263900002"));
            }
        }
    }
}
