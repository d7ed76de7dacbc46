/*
 * Imports projects of the older GUI format into the studio database and checks the result. Each
 * test writes a small .mgproj project and its module data files into the fixture folder. It
 * imports them into a new folder, then looks the solution up by its PROJECT_NAME through
 * StudioDAL. The first test uses SolutionImporter directly: it validates the target path, runs the
 * import on its BackgroundWorker and waits for completion. The second uses the synchronous
 * SolutionHandler.ImportMohidGuiProject and checks how a simulation's tidal file becomes a Tide
 * module.
 */
using System.IO;
using System.Linq;
using System.Threading;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace Studio.Tests
{
    [Collection("Studio")]
    public class SolutionImporterTests
    {
        /// <summary>
        /// Supplies the data folder; imports land in the database the fixture created.
        /// </summary>
        private readonly StudioFixture fixture;

        public SolutionImporterTests(StudioFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>The use line, file line and two more lines of one module in a run of the older project file.</summary>
        static string[] Module(string name, string file)
        {
            // USE is 1 when a file is given and 0 when file is null, which also leaves the FILE
            // line empty; OUT and RES are always 0.
            return new[] { name + "_USE : " + (file == null ? 0 : 1), name + "_FILE : " + file, name + "_OUT : 0", name + "_RES : 0" };
        }

        [Fact]
        public void MohidGuiProjectIsImportedInTheBackgroundIntoAnEmptyFolderWithTheFilesOfTheModulesItUses()
        {
            string old = Path.Combine(fixture.Folder, "OldGui");
            Directory.CreateDirectory(Path.Combine(old, "Basin", "data"));
            File.WriteAllText(Path.Combine(old, "Basin", "data", "Model_1.dat"), "START : 2024 1 1 0 0 0");
            File.WriteAllText(Path.Combine(old, "Basin", "data", "Geometry_1.dat"), "GRID : basin.grd");
            string project = Path.Combine(old, "Old.mgproj");
            // One simulation with one run listing three modules, Atmosphere switched off; module
            // files are given relative to the old project's folder.
            File.WriteAllLines(project, new[] { "PROJECT_NAME : Old Basin", "<BeginSimulation>", "SIMULATION_NAME : Basin", "SIMULATION_ID : 1", "SIMULATION_DIR : Basin",
                "SIMULATION_TYPE : 1", "FATHER_ID : 0", "<BeginRun>", "RUN_ID : 1", "RUN_NAME : First run", "FATHER_RUN_ID : 0", "<BeginDescription>", "<EndDescription>" }
                .Concat(Module("MODEL", "Basin/data/Model_1.dat")).Concat(Module("ATMOSPHERE", null)).Concat(Module("GEOMETRY", "Basin/data/Geometry_1.dat"))
                .Concat(new[] { "<EndRun>", "<EndSimulation>" }));

            // Importing into the old project's own folder, which already holds files, is refused
            // with a message containing not empty.
            Assert.Contains("not empty", new SolutionImporter(project, old, true).ImportSolutionValidatePath());

            string target = Path.Combine(fixture.Folder, "FromOldGui");
            var importer = new SolutionImporter(project, target, true);
            Assert.Equal("", importer.ImportSolutionValidatePath());
            var done = new ManualResetEvent(false);
            // Subscribed before Execute so a quick completion cannot be missed; the wait gives up
            // after 60 s.
            importer.BackgroundWorker.RunWorkerCompleted += (s, e) => done.Set();
            importer.Execute();
            Assert.True(done.WaitOne(60000));

            Assert.StartsWith("Import of Old Basin completed", importer.WorkCompleteMessage);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var simulation = new StudioDAL(scope).Solution.GetByName("Old Basin").Projects.Single().Simulations.Single();
                Assert.Equal("First run", simulation.Name);
                // Only modules with USE 1 are imported, their upper-case keys becoming Geometry
                // and Model.
                Assert.Equal(new[] { "Geometry", "Model" }, simulation.Modules.Select(m => m.ModuleName).OrderBy(n => n));
                Assert.Equal("GRID : basin.grd", File.ReadAllText(simulation.Modules.Single(m => m.ModuleName == "Geometry").DataFileName));
                // The module files are copied under the target folder.
                Assert.StartsWith(target, simulation.Modules[0].DataFileName);
            }
        }

        [Fact]
        public void MohidGuiWaterProjectIsImportedWithItsTidalFileAsTheTideModule()
        {
            string old = Path.Combine(fixture.Folder, "OldWaterGui");
            Directory.CreateDirectory(Path.Combine(old, "Bay", "data"));
            File.WriteAllText(Path.Combine(old, "Bay", "data", "Model_1.dat"), "START : 2024 1 1 0 0 0");
            string tide = Path.Combine(old, "Bay", "Tide.dat");
            File.WriteAllText(tide, "WAVE : M2");
            string dem = Path.Combine(old, "Estuary.dat");
            File.WriteAllText(dem, "COLUMNS : 2");
            string project = Path.Combine(old, "Old.mgproj");
            File.WriteAllLines(project, new[] { "PROJECT_NAME : Old Bay", "<BeginSimulation>", "SIMULATION_NAME : Bay", "SIMULATION_ID : 1", "SIMULATION_DIR : Bay",
                "TIDAL_FILE : " + tide, "SIMULATION_TYPE : 0", "FATHER_ID : 0", "<BeginRun>", "RUN_ID : 1", "RUN_NAME : First run", "FATHER_RUN_ID : 0",
                "<BeginDescription>", "<EndDescription>" }.Concat(Module("MODEL", "Bay/data/Model_1.dat")).Concat(new[] { "<EndRun>", "<EndSimulation>" })
                .Concat(new[] { "<BeginSimulation>", "SIMULATION_NAME : Estuary", "SIMULATION_ID : 2", "SIMULATION_DIR : Estuary", "BATHYMETRY : " + dem,
                "SIMULATION_TYPE : 0", "FATHER_ID : 0", "<BeginRun>", "RUN_ID : 1", "RUN_NAME : First run", "FATHER_RUN_ID : 0" })
                .Concat(Module("MODEL", "Bay/data/Model_1.dat")).Concat(new[] { "<EndRun>", "<EndSimulation>" }));

            string name;
            // The import returns its completion message; name is an output this test does not
            // check.
            Assert.StartsWith("Import of Old Bay completed", SolutionHandler.ImportMohidGuiProject(project, Path.Combine(fixture.Folder, "FromOldWaterGui"), out name));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var projects = new StudioDAL(scope).Solution.GetByName("Old Bay").Projects;
                // Bay's tidal file becomes Bay's Tide module with the same content.
                Assert.Equal("WAVE : M2", File.ReadAllText(projects.Single(p => p.Name == "Bay").Simulations.Single().Modules.Single(m => m.ModuleName == "Tide").DataFileName));
                // Estuary has a bathymetry but no tidal file, and gets no Tide module.
                Assert.DoesNotContain(projects.Single(p => p.Name == "Estuary").Simulations.Single().Modules, m => m.ModuleName == "Tide");
            }
        }
    }
}
