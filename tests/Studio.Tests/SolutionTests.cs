/*
 * Exercises the solution handler against the shared Studio test fixture: each test builds a
 * solution in the fixture's folder and database, then checks what the handler writes to disk and
 * stores. CreateSolution is the common setup: it creates a solution, one project with its
 * directories, and a first simulation. All tests share the fixture's folder and database, so each
 * uses its own solution and file names. The model-loading test runs the loader in a separate
 * application domain through BuildFolderLoader, so the loader sees the build folder as its
 * application base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviNor.BDManager;
using CalviNor.Utils;
using MOHID.Studio.Business;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace Studio.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, and each gets the same StudioFixture
    /// through its constructor.
    /// </summary>
    [Collection("Studio")]
    public class SolutionTests
    {
        private readonly StudioFixture fixture;

        public SolutionTests(StudioFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>A new solution with one MOHID Water domain holding one default simulation, saved.</summary>
        private Simulation CreateSolution(string name)
        {
            // One scope spans every step, so the project is inserted and the simulation created in
            // the same session that created the solution.
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var solution = SolutionHandler.CreateNewSolution(scope, name);
                // The root directory is named after the solution under the fixture folder, so two
                // tests using one name would share directories.
                var project = new Project { Name = name, RootDirectory = Path.Combine(fixture.Folder, name), Model = SolutionHandler.GetNumericalModelFromDB("Mohid Water") };
                SolutionHandler.CreateProjectDirectories(project);
                SolutionHandler.InsertProjectIntoSolution(scope, solution, project);
                // A null previous simulation makes this a first, standalone simulation; the
                // returned simulation carries its Project, which callers use to reach the data and
                // exe folders.
                return SolutionHandler.CreateSimulation_v2(scope, project, null);
            }
        }

        [Fact]
        public void LoadInstalledModels_FindsTheModelsInTheBuildFolder()
        {
            // Climbs four directory levels from the test's base directory to the build folder that
            // holds the engine executables.
            string build = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "build"));
            string data = Path.Combine(fixture.Folder, "BuildDomain");
            Directory.CreateDirectory(Path.Combine(data, "Configurations"));
            // The configuration gives one model an absolute executable in the build folder; the
            // asserts expect that path back for it, while another model keeps a bare executable
            // name.
            File.WriteAllText(Path.Combine(data, "Configurations", "Studio.config"), "<Configuration><MohidWater>" + Path.Combine(build, "MohidEngine.exe") + "</MohidWater></Configuration>");

            // A new domain based in build resolves assemblies and its base directory the way the
            // installed studio does; finally unloads it even when an assert fails.
            var domain = AppDomain.CreateDomain("Studio", null, new AppDomainSetup { ApplicationBase = build });
            try
            {
                // BuildFolderLoader derives from MarshalByRefObject, so this returns a proxy and
                // the call runs inside the other domain, where the static settings it changes
                // stay.
                var loader = (BuildFolderLoader)domain.CreateInstanceFromAndUnwrap(typeof(BuildFolderLoader).Assembly.Location, typeof(BuildFolderLoader).FullName);
                // Static fields are per domain, so the connection string is passed in; the new
                // domain does not have this domain's value.
                string[] models = loader.LoadInstalledModels(BDManagerBaseClassNH.ConnectionString, data);

                // Each entry is "name|executable"; splitting at the bar and sorting compares the
                // names alone, four models in all.
                Assert.Equal(new[] { "Hydraulic Structures", "Mohid Land", "Mohid River Network", "Mohid Water" }, models.Select(m => m.Split('|')[0]).OrderBy(n => n));
                Assert.Contains("Mohid Water|" + Path.Combine(build, "MohidEngine.exe"), models);
                Assert.Contains("Mohid Land|MohidLand.exe", models);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            // The loader's effects outlive the unloaded domain: a .cfg file per model in the
            // shared folder and the models saved in the database.
            Assert.True(File.Exists(Path.Combine(data, "Configurations", "Mohid River Network.cfg")));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal(3, new StudioDAL(scope).NumericalModel.GetAll().Count(m => m.ModelName.StartsWith("Mohid ")));
        }

        [Fact]
        public void CreateSimulationAndPrepareExecution_WritesTheModulesAndNomfich()
        {
            var simulation = CreateSolution("Estuary");
            var project = simulation.Project;

            // Creating the simulation already writes the model data file with suffix _1, the
            // simulation's number.
            Assert.True(File.Exists(Path.Combine(project.DataDirectory, "Model_1.dat")));
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                SolutionHandler.PrepareProjectExecution(scope, simulation, false, false);
            string nomfich = File.ReadAllText(Path.Combine(project.ExeDirectory, "Nomfich.dat"));
            Assert.Equal(File.ReadAllText(Path.Combine(project.DataDirectory, "Nomfich_1.dat")), nomfich);
            Assert.Contains(Path.Combine(project.DataDirectory, "Model_1.dat"), nomfich);

            // A continuous simulation takes the modules of the one it continues.
            Simulation next;
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                next = SolutionHandler.CreateSimulation_v2(scope, project, simulation);
            Assert.Equal(2, next.SimulationID);
            Assert.Same(simulation, next.PreviousSimulation);
            Assert.Equal(simulation.Modules.Select(m => m.ModuleName), next.Modules.Select(m => m.ModuleName));
            Assert.True(File.Exists(Path.Combine(project.DataDirectory, "Hydrodynamic_2.dat")));
        }

        [Fact]
        public void CreateExecutionBatchFile_CopiesNomfichAndRunsTheModel()
        {
            var simulation = CreateSolution("Lagoon");
            var project = simulation.Project;
            string batch = Path.Combine(fixture.Folder, "Lagoon.bat");

            // The dictionary maps each project to the simulations to run; one project with one
            // simulation gives a single copy, drive, directory, run block.
            SolutionHandler.CreateExecutionBatchFile(batch, new Dictionary<Project, IList<Simulation>> { { project, new List<Simulation> { simulation } } }, false, false);

            // REM lines are dropped so only commands are compared; the drive line is the first two
            // characters of the exe folder, such as "C:".
            var lines = File.ReadAllLines(batch).Where(l => !l.StartsWith("REM")).ToArray();
            Assert.Equal(new[]
            {
                "COPY \"" + Path.Combine(project.DataDirectory, "Nomfich_1.dat") + "\" \"" + Path.Combine(project.ExeDirectory, "Nomfich.dat") + "\"",
                project.ExeDirectory.Substring(0, 2),
                "CD \"" + project.ExeDirectory + "\"",
                "\"" + SolutionHandler.GetModelByName("Mohid Water").DefaultExecutable + "\"",
                "PAUSE"
            }, lines);
            // The batch writer is also expected to append the exe folder, prefixed with "+", as
            // the last line of Tree.dat.
            Assert.Equal("+" + project.ExeDirectory, File.ReadAllLines(Path.Combine(project.ExeDirectory, "Tree.dat")).Last());
            Assert.True(File.Exists(Path.Combine(project.DataDirectory, "Nomfich_1.dat")));
        }

        [Fact]
        public void ExportAndImportSolution_RecreatesTheSolutionUnderANewName()
        {
            var simulation = CreateSolution("Bay");
            string zip = Path.Combine(fixture.Folder, "Bay.zip");
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
                Assert.Equal("", SolutionHandler.ExportSolution(new StudioDAL(scope).Solution.GetByName("Bay"), zip, false));

            string target = Path.Combine(fixture.Folder, "Imported");
            string name;
            Assert.Equal("", SolutionHandler.ImportSolution(zip, target, out name));

            // "Bay" still exists, so the import is expected to take the name with "_1" appended,
            // and to root the project under the target by its own name.
            Assert.Equal("Bay_1", name);
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var project = new StudioDAL(scope).Solution.GetByName("Bay_1").Projects.Single();
                Assert.Equal(Path.Combine(target, "Bay"), project.RootDirectory);
                Assert.Equal(simulation.Modules.Select(m => m.ModuleName).OrderBy(n => n), project.Simulations.Single().Modules.Select(m => m.ModuleName).OrderBy(n => n));
                // Besides module names, the first module's data file must have the same text after
                // the round trip.
                Assert.Equal(File.ReadAllText(simulation.Modules[0].DataFileName), File.ReadAllText(project.Simulations.Single().Modules.Single(m => m.ModuleName == simulation.Modules[0].ModuleName).DataFileName));
            }
            // A second import into the same folder is refused: it is not empty.
            Assert.Contains("already exists", SolutionHandler.ImportSolution(zip, target, out name));
        }
    }

    /// <summary>Runs the model loader in an application domain based in build/, as the studio runs it.</summary>
    public class BuildFolderLoader : MarshalByRefObject
    {
        /// <summary>
        /// Runs inside the other domain, so it sets that domain's statics before loading models;
        /// the result is flattened to strings so it crosses the domain boundary by value.
        /// </summary>
        public string[] LoadInstalledModels(string connectionString, string dataFolder)
        {
            ConfigurationBase.ApplicationDataFolder = dataFolder;
            BDManagerBaseClass.CompanyType = BDManagerBaseClass.CompanyTypes.calvinor;
            BDManagerBaseClassNH.ConnectionString = connectionString;
            // The loaded models are then read back from the static InstalledModels list.
            SolutionHandler.LoadInstalledModels(null, new List<string>());
            return SolutionHandler.InstalledModels.Select(m => m.Name + "|" + m.DefaultExecutable).ToArray();
        }
    }
}
