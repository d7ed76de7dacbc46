/*
 * Runs the hydraulic business layer against real PostgreSQL databases. A shared fixture creates a
 * test database and a reference database. It registers the reference under a connection name by
 * writing a configuration file, and it drops both databases when the collection ends. Execute
 * sends raw SQL to the test database. All tests share that one database, so each test either
 * expects what its own import or synchronisation produces or rolls back its rows. The tests cover
 * copying a reference network into the local database, picking cultivated areas by sub-block and
 * year, and importing the external area tables through to a shapefile export.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CalviNor.BDManager;
using CalviNor.HydraulicStructures.Business;
using CalviNor.HydraulicStructures.DAL;
using CalviNor.HydraulicStructures.Domain;
using CalviNor.Shared.Domain;
using CalviNor.Utils;
using NetTopologySuite.IO;
using Npgsql;
using PT.FrameworkIntegration.DAL;
using Tests.Common;
using Xunit;

namespace Hydraulic.Tests
{
    /// <summary>
    /// A database for the tests, and a reference database reached as the named connection "Reference"
    /// (Reference.bd.xml in the configuration folder); both are dropped at the end.
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        /// <summary>
        /// This is the connection name the tests pass to NewNamedISessionScope and to the
        /// synchronisation, and it also names the configuration file.
        /// </summary>
        public const string Reference = "HydraulicTestsReference";
        /// <summary>
        /// Field initialisers run before the constructor body, so the reference database exists
        /// before the test database is created and before the file below is written.
        /// </summary>
        readonly string referenceConnectionString = TestDatabase.Create("hydraulic_ref");
        readonly string namedFile = Path.Combine(ConfigurationBase.ApplicationConfigurationFolder, Reference + ".bd.xml");

        public DatabaseFixture()
        {
            TestDatabase.Create("hydraulic_tests");
            // The file holds only the reference connection string, inside an NHibernate
            // session-factory configuration.
            File.WriteAllText(namedFile, "<hibernate-configuration xmlns=\"urn:nhibernate-configuration-2.2\"><session-factory><property name=\"connection.connection_string\">"
                + referenceConnectionString + "</property></session-factory></hibernate-configuration>");
        }

        public static void Execute(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(BDManagerBaseClassNH.ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            File.Delete(namedFile);
            // The test database is dropped through the same connection string Execute uses.
            TestDatabase.Drop(BDManagerBaseClassNH.ConnectionString);
            TestDatabase.Drop(referenceConnectionString);
        }
    }

    /// <summary>
    /// xUnit builds one DatabaseFixture for every class in this collection and runs those classes
    /// one after another, so tests never use the database at the same time.
    /// </summary>
    [CollectionDefinition("Hydraulic database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }

    [Collection("Hydraulic database")]
    public class DatabaseTests
    {
        [Fact]
        public void SynchronizationCopiesTheReservoirsOfTheNamedReferenceDatabase()
        {
            // The scenario is built outside both scopes so that its GUID can be compared, at the
            // end, with what the copied water needs refer to.
            var wet = new SimulationScenario("Wet", "", SimulationScenario.SimulationScenarioTypes.WaterNeeds);
            // Everything saved in this block goes to the reference database.
            using (var scope = BDManagerBaseClass.Instance.NewNamedISessionScope(DatabaseFixture.Reference))
            {
                var subSystem = new SubSystem("Reference", "");
                scope.Save(subSystem);
                var reservoir = ModelTests.Reservoir("Dam", 0);
                reservoir.FullStorgeLevel = 90;
                var low = ModelTests.Reservoir("Low", 0);
                var station = new PumpingStation("Station");
                var plant = new PowerPlant { Name = "Plant" };
                // Low is connected to Dam through the station, and Dam to Low through the plant,
                // so the copy must carry connections in both directions.
                HydraulicStructuresHandler.CreateConnectionBetweenWaterContainer(low, reservoir, station);
                HydraulicStructuresHandler.CreateConnectionBetweenWaterContainer(reservoir, low, plant);
                foreach (var name in new[] { "1", "2" })
                {
                    station.AddPump(new Pump { Name = "Pump " + name });
                    plant.AddTurbine(new Turbine { Name = "Turbine " + name });
                }
                // The pumps and turbines are saved as structures of their own, each tied to the
                // reference subsystem.
                foreach (WaterStructure structure in new WaterStructure[] { reservoir, low, station, plant }.Concat(station.Pumps).Concat(plant.Turbines))
                {
                    structure.SubSystem = subSystem;
                    scope.Save(structure);
                }
                var canal = new Channel { Name = "Canal", InletContainer = low, OutletContainer = reservoir, SubSystem = subSystem };
                canal.AddChannelReach(new ChannelReach { Name = "Reach", SubSystem = subSystem });
                canal.Reaches.Single().CrossSection.CrossSectionType = CalviNor.HydraulicStructures.Domain.CrossSection.CrossSectionTypes.Circular;
                canal.Reaches.Single().CrossSection.Geometry1 = 2;
                scope.Save(canal);
                scope.Save(canal.Reaches.Single());
                scope.Save(wet);
                var method = new IrrigationMethod("Drip", 90);
                var group = new CropGroup("Cereals", "Maize");
                group.AddCrop(new Crop("Maize"));
                group.AddWaterNeeds(new WaterNeeds(group, wet) { WaterNeedsValues = HydraulicStructuresHandler.InitializeMontlhyTimeSeries() });
                scope.Save(method);
                scope.Save(group);
                scope.Save(new CultivatedArea("A1", "Area") { Crop = group.Crops.Single(), IrrigationMethod = method });
            }
            // A database with its own copy of the base parameters (other GUIDs but the scenario's), whose areas are cleared first.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new SubSystem("Local", ""));
                scope.Save(new SimulationScenario("Wet", "", SimulationScenario.SimulationScenarioTypes.WaterNeeds));
                scope.Save(new IrrigationMethod("Drip", 90));
                scope.Save(new MonitoringStation("TORRENIA", MonitoringStation.MonitoringStationTypes.WaterStructure));
            }

            // The assertions run after each of two runs, so synchronising again over existing
            // copies must leave the channel as the first run made it.
            for (int run = 0; run < 2; run++)
            {
                // The handler reads from the named reference database and writes into the default
                // one.
                HydraulicStructuresHandler.SynchronizeDataBases(true, true, true, new Progress<Tuple<int, string>>(), CancellationToken.None, DatabaseFixture.Reference);
                // From the first run on, the channel joins its containers and its reach has the reference's cross section.
                using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                {
                    var canal = new HydraulicStructuresDAL(scope).Channel.GetAll().Single(c => c.Name == "Canal");
                    Assert.Equal(new[] { "Low", "Dam" }, new[] { canal.InletContainer.Name, canal.OutletContainer.Name });
                    Assert.Equal(CalviNor.HydraulicStructures.Domain.CrossSection.CrossSectionTypes.Circular, canal.Reaches.Single().CrossSection.CrossSectionType);
                    Assert.Equal(2, canal.Reaches.Single().CrossSection.Geometry1);
                }
            }
            // A run that keeps the areas finds the crop group and the water needs it copied before.
            HydraulicStructuresHandler.SynchronizeDataBases(true, true, false, new Progress<Tuple<int, string>>(), CancellationToken.None, DatabaseFixture.Reference);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new HydraulicStructuresDAL(scope);
                var copy = dal.ValleyDamedReservoir.GetAll().Single(r => r.Name == "Dam");
                // The copy keeps the reference storage level but joins the local subsystem.
                Assert.Equal(90, copy.FullStorgeLevel);
                Assert.Equal("Local", copy.SubSystem.Name);
                Assert.Equal(new[] { 0d, 1000 }, copy.LevelVolumeRelations.Select(r => r.Volume).OrderBy(v => v));
                Assert.Equal(new[] { "Pump 1", "Pump 2" }, dal.PumpingStation.GetAll().Single().Pumps.Select(p => p.Name).OrderBy(n => n));
                Assert.Equal(new[] { "Turbine 1", "Turbine 2" }, dal.PowerPlant.GetAll().Single().Turbines.Select(t => t.Name).OrderBy(n => n));
                var area = dal.CultivatedArea.GetAll().Single();
                Assert.Equal("Maize", area.Crop.Name);
                // The water needs point to a scenario carrying the GUID of the one built at the
                // top.
                Assert.Equal(wet.GUID, area.Crop.CropGroup.WaterNeeds.Single().SimulationScenario.GUID);
            }
        }

        [Fact]
        public void ASubBlockGetsOnlyTheCultivatedAreasOfItsEquippedAreas()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var method = new IrrigationMethod("Drip", 90);
                var group = new CropGroup("Cereals", "Maize");
                group.AddCrop(new Crop("Maize"));
                scope.Save(method);
                scope.Save(group);
                // Two sub-blocks with an equipped area and its inscription each, linked as the TORRENIA import links them.
                var perimeter = new IrrigationUnit { Name = "P", IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Group };
                foreach (var name in new[] { "X", "Y" })
                {
                    var subBlock = new IrrigationUnit { Name = name, IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.SubBlock };
                    perimeter.AddSubUnit(subBlock);
                    subBlock.AddSubUnit(new IrrigationUnit { Name = "E" + name, IrrigationUnitType = IrrigationUnit.IrrigationUnitTypes.Block });
                }
                scope.Save(perimeter);
                foreach (var subBlock in perimeter.SubUnits)
                    scope.Save(new CultivatedArea("I" + subBlock.Name, "I" + subBlock.Name) { Crop = group.Crops.Single(), IrrigationMethod = method, PlantationYear = 2020, Area = 10000, IrrigationUnit = subBlock.SubUnits.Single() });
                // X's equipped area also holds an inscription of an earlier year, which that of the year replaces.
                scope.Save(new CultivatedArea("IX2019", "IX2019") { Crop = group.Crops.Single(), IrrigationMethod = method, PlantationYear = 2019, Area = 10000, IrrigationUnit = perimeter.SubUnits[0].SubUnits.Single() });
                // Flush sends the pending rows, so the handler's query through the same scope sees
                // them.
                scope.Flush();

                // Only X is asked for, so Y's area is left out, and the year asked for picks IX
                // over the older inscription.
                Assert.Equal(new[] { "IX" }, HydraulicStructuresHandler.GetAreasForYearAndIrrigationUnits(scope, 2020, new[] { perimeter.SubUnits[0] }).Select(a => a.Name));
                // Rolling back keeps these rows out of the shared database, where the other tests
                // call Single on the cultivated areas.
                scope.RollbackAndClose();
            }
        }

        [Fact]
        public void TorreniaIrrigationImportBuildsTheUnitTreeAndTheCultivatedAreas()
        {
            var folder = Temp.Folder();
            File.WriteAllLines(Path.Combine(folder, "IrrigationMethod.dat"), new[] { "Gota a gota;90", "NENHUM;100" });
            // The area row further down names the crop in lower case, and it must resolve to the
            // Milho crop made from this line.
            File.WriteAllLines(Path.Combine(folder, "CropGroup.dat"), new[] { "Cereais;Milho;Trigo;-" });
            TorreniaHandler.importIrrigationMethods(Path.Combine(folder, "IrrigationMethod.dat"));
            TorreniaHandler.importCropGroups(Path.Combine(folder, "CropGroup.dat"));
            Directory.Delete(folder, true);
            // TORRENIA's areas, loaded into the tables the database setup makes, with a 100 m square at the origin of its projection.
            var square = new WKBWriter().Write(Shapefile.Box(0, 0, 100, 100));
            // Both inserts go as one command, and @p0 binds the same square in each.
            DatabaseFixture.Execute("insert into areas_equipadas_view values (1, 'P', 'B', 'E1', @p0);"
                + "insert into areas_inscritas_view values (0.5, 'P', 'B', 'milho', 'E1', 'I1', 2020, 'Gota a gota', @p0)", square);

            // Equipped areas are imported first, because the inscription row refers to E1 by name.
            TorreniaHandler.ImportEquipedAreas(null, null);
            TorreniaHandler.ImportAreasInscritas(null);

            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var area = new HydraulicStructuresDAL(scope).CultivatedArea.GetAll().Single();
                Assert.Equal("Milho", area.Crop.Name);
                Assert.Equal("Gota a gota", area.IrrigationMethod.Name);
                // 5000 is 0.5 of the 10 000 m² square, matching the 0.5 in the inscription row.
                Assert.Equal(5000, area.Area);
                Assert.Equal(new[] { "E1", "B", "P" }, new[] { area.IrrigationUnit, area.IrrigationUnit.ParentUnit, area.IrrigationUnit.ParentUnit.ParentUnit }.Select(u => u.Name));
                Assert.Equal(IrrigationUnit.IrrigationUnitTypes.SubBlock, area.IrrigationUnit.ParentUnit.IrrigationUnitType);
                Assert.Equal(area.IrrigationUnit.Geometry.Area, area.IrrigationUnit.ParentUnit.Geometry.Area, 9);
                // The square's 10 000 m² make 1 ha.
                Assert.Equal(1, area.IrrigationUnit.TotalAreaInHa, 6);
                // Stored in WGS84: the origin of the projection is at 8.13 W 39.67 N.
                Assert.Equal(-8.133, area.Geometry.Coordinates[0].X, 3);
                Assert.Equal(39.668, area.Geometry.Coordinates[0].Y, 3);

                // The cultivated-area shapefile export writes the area with its crop.
                var file = Path.Combine(Temp.Folder(), "areas.shp");
                // The date lies after the plantation year, so the area counts in the export.
                HydraulicStructuresHandler.CreateCultivatedAreaShapeFile(scope, new HydraulicStructuresDAL(scope).IrrigationUnit.GetAll(), new DateTime(2021, 1, 1), file, false, true);
                var shape = new SharpMap.Data.Providers.ShapeFile(file);
                shape.Open();
                Assert.Equal("Milho", shape.GetFeature(0)["Crop"]);
                shape.Close();
            }
        }
    }
}
