/*
 * Tests how the numerical models set up simulations and run engines, using one temporary directory
 * per test instance. Each test builds a simulation by wrapping every default module of a model in
 * a ModuleInSimulation with an id, so file names follow Name_id.dat/.hdf5/.fin in that directory.
 * CreateDefaultSimulation, CreateContinousSimulation and PrepareProjectExecution then write files,
 * and the tests read them back, some through EnterData. xUnit creates a new class instance per
 * test, so the constructor makes a fresh directory and Dispose deletes it. Engine tests run either
 * an executable from the repository's build folder or a shell script written into the directory,
 * then check ExitStatus and ModelLog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalviNor.Models.Base;
using CalviNor.Models.MohidLand.NumericalModel;
using CalviNor.Models.MohidRiver.NumericalModel;
using CalviNor.Models.MohidWater.NumericalModel;
using CalviNor.Models.MohidWater.NumericalModel.Modules;
using CalviNor.Utils;
using Xunit;

namespace Models.Tests
{
    /// <summary>A module of a simulation, with the file names the studio gives it (Name_id.dat/.hdf5/.fin).</summary>
    internal class ModuleInSimulation : IModuleInSimulation
    {
        /// <summary>
        /// The id goes into every file name, so two simulations of one model can sit side by side
        /// in one directory. For example, module "Model" with id 1 gives Model_1.dat, Model_1.hdf5
        /// and Model_1.fin.
        /// </summary>
        public ModuleInSimulation(INumericalModule module, string dir, int id)
        {
            NumericalModule = module;
            DataFileName = Path.Combine(dir, module.Name + "_" + id + ".dat");
            HDFFileName = Path.Combine(dir, module.Name + "_" + id + ".hdf5");
            FinalFileName = Path.Combine(dir, module.Name + "_" + id + ".fin");
        }

        public INumericalModule NumericalModule { get; private set; }
        public string DataFileName { get; private set; }
        public string HDFFileName { get; private set; }
        public string FinalFileName { get; private set; }
    }

    public class ModelsTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so concurrent test instances never
        /// share a folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ModelsTests_" + Guid.NewGuid().ToString("N"));

        public ModelsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes subfolders the tests create, such as exe and Run2.
            Directory.Delete(dir, true);
        }

        /// <summary>The output folder every project builds into (build/ at the repository root).</summary>
        private static string BuildFolder
        {
            get
            {
                // Walks up from the test binary's folder until it finds Directory.Build.props.
                // With no such file above it, d becomes null at the root and the loop throws.
                var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(d.FullName, "Directory.Build.props"))) d = d.Parent;
                return Path.Combine(d.FullName, "build");
            }
        }

        /// <summary>
        /// Each yielded row becomes a separate case of the theories that use this member.
        /// </summary>
        public static IEnumerable<object[]> Models()
        {
            yield return new object[] { new MohidWaterModel() };
            yield return new object[] { new MohidLandModel() };
            yield return new object[] { new MohidRiverModel() };
        }

        private IList<IModuleInSimulation> Simulation(INumericalModel model, int id)
        {
            // The cast lets Select produce IModuleInSimulation items. ToList fixes the objects, so
            // the same file names are used both to write and to read back.
            return model.DefaultModules.Select(m => (IModuleInSimulation)new ModuleInSimulation(m, dir, id)).ToList();
        }

        [Fact]
        public void ModelSettings_KeepTheDefaultExecutable()
        {
            // The configuration is saved by a land model and loaded by a river model, so
            // DefaultExecutable must survive the file across model types.
            string cfg = Path.Combine(dir, "Mohid Land.cfg");
            new MohidLandModel { DefaultExecutable = "/opt/model.exe" }.SaveConfiguration(cfg);
            var river = new MohidRiverModel();
            river.LoadConfiguration(cfg);
            Assert.Equal("/opt/model.exe", river.DefaultExecutable);
        }

        [Theory]
        [MemberData(nameof(Models))]
        public void DefaultSimulation_WritesTheModuleDataFiles(INumericalModel model)
        {
            IList<IModuleInSimulation> sim = Simulation(model, 1);
            model.CreateDefaultSimulation(sim);

            // Every module's data file must contain a "!MODULE: " header naming that module.
            Assert.All(sim, m => Assert.Contains("!MODULE: " + m.NumericalModule.Name, File.ReadAllText(m.DataFileName)));
            using (var ed = new EnterData(sim.Single(m => m.NumericalModule.Name == "Model").DataFileName))
            {
                // Both locals are assigned because ref arguments must be definitely assigned.
                // GetData's bool result says whether the keyword was found.
                DateTime start = DateTime.MinValue, end = DateTime.MinValue;
                Assert.True(ed.GetData("START", ref start) && ed.GetData("END", ref end));
                Assert.Equal(DateTime.Today, start);
                // The default run starts today and ends exactly one day later.
                Assert.Equal(start.AddDays(1), end);
            }
        }

        [Fact]
        public void LandContinuousSimulation_KeepsTheCopiedFilesOfModulesWithoutState()
        {
            var model = new MohidLandModel();
            // Ids 1 and 2 keep the parent's files and the continuation's files apart in the same
            // folder.
            IList<IModuleInSimulation> parent = Simulation(model, 1), sim = Simulation(model, 2);
            model.CreateDefaultSimulation(parent);

            model.CreateContinousSimulation(parent, sim);

            // Atmosphere's data file must be copied byte for byte, while Basin's file must gain a
            // CONTINUOUS entry.
            Assert.Equal(File.ReadAllBytes(parent.Single(m => m.NumericalModule.Name == "Atmosphere").DataFileName), File.ReadAllBytes(sim.Single(m => m.NumericalModule.Name == "Atmosphere").DataFileName));
            Assert.Contains("CONTINUOUS", File.ReadAllText(sim.Single(m => m.NumericalModule.Name == "Basin").DataFileName));
        }

        [Fact]
        public void WaterModuleFiles_RoundTripThroughEnterData()
        {
            string file = Path.Combine(dir, "Lagrangian_1.dat");
            var lagrangian = new ModuleLagrangian();
            lagrangian.Origins.Add(new LagrangianOrigin { OriginName = "Spill", TurbV = "Profile", PositionCoordinates = new[] { -9.25, 38.5 } });
            // WriteToFile and ReadFromFile return an empty string on success, so each Equal("")
            // checks that no error text came back.
            Assert.Equal("", lagrangian.WriteToFile(file));

            var read = new ModuleLagrangian();
            Assert.Equal("", read.ReadFromFile(file));
            LagrangianOrigin origin = read.Origins.Single();
            Assert.Equal("Spill", origin.OriginName);
            Assert.Equal("Profile", origin.TurbV);
            Assert.Equal(new[] { -9.25, 38.5 }, origin.PositionCoordinates);

            // An End of 12:00 checks that the time of day, not only the date, survives the round
            // trip.
            var model = new ModuleModel { Start = new DateTime(2024, 1, 5), End = new DateTime(2024, 1, 6, 12, 0, 0), Dt = 30 };
            file = Path.Combine(dir, "Model_1.dat");
            Assert.Equal("", model.WriteToFile(file));
            var readModel = new ModuleModel();
            Assert.Equal("", readModel.ReadFromFile(file));
            Assert.Equal(model.End, readModel.End);
            Assert.Equal(30, readModel.Dt);

            var settling = new ModuleFreeVerticalMovement();
            // The new module is expected to hold at least one property. Single after the read
            // checks that exactly one came back.
            settling.FreeVerticalMovementProperties[0].WSValue = 0.0001;
            file = Path.Combine(dir, "FreeVerticalMovement_1.dat");
            Assert.Equal("", settling.WriteToFile(file));
            var readSettling = new ModuleFreeVerticalMovement();
            Assert.Equal("", readSettling.ReadFromFile(file));
            Assert.Equal(0.0001, readSettling.FreeVerticalMovementProperties.Single().WSValue);
        }

        [Fact]
        public void PrepareProjectExecution_WritesNomfich()
        {
            var model = new MohidWaterModel();
            IList<IModuleInSimulation> parent = Simulation(model, 1), sim = Simulation(model, 2);
            string work = Directory.CreateDirectory(Path.Combine(dir, "exe")).FullName;

            // The parent's module files are never created here. Only their names feed the Nomfich
            // entries, such as IN_CNDI pointing at Hydrodynamic_1.fin.
            model.PrepareProjectExecution(sim, dir, work, dir, 2, "bathymetry.dat", false, true, parent);

            string nomfich = Path.Combine(dir, "Nomfich_2.dat");
            // The Nomfich written under the id in dir must match the plain Nomfich.dat in the
            // working folder.
            Assert.Equal(File.ReadAllText(nomfich), File.ReadAllText(Path.Combine(work, "Nomfich.dat")));
            // The run folder is named after the simulation id, here 2.
            Assert.True(Directory.Exists(Path.Combine(dir, "Run2")));
            using (var ed = new EnterData(nomfich))
            {
                string value = "";
                Assert.True(ed.GetData("IN_BATIM", ref value) && value == "bathymetry.dat");
                Assert.True(ed.GetData("IN_DAD3D", ref value) && value == Path.Combine(dir, "Hydrodynamic_2.dat"));
                // HDF names lose their last character; initial states come from the parent's final files.
                Assert.True(ed.GetData("OUT_DESF", ref value) && value == Path.Combine(dir, "Hydrodynamic_2.hdf"));
                Assert.True(ed.GetData("OUT_FIN", ref value) && value == Path.Combine(dir, "Hydrodynamic_2.fin"));
                Assert.True(ed.GetData("IN_CNDI", ref value) && value == Path.Combine(dir, "Hydrodynamic_1.fin"));
                Assert.True(ed.GetData("OUTWATCH", ref value));
                // GetData returns false for a keyword that the file does not contain.
                Assert.False(ed.GetData("DT_LOG", ref value));
            }
        }

        [Theory]
        [MemberData(nameof(Models))]
        public void Engine_RunsTheModelAndReadsItsExitStatus(INumericalModel model)
        {
            IList<IModuleInSimulation> sim = Simulation(model, 3);
            model.CreateDefaultSimulation(sim);
            string dtm = Path.Combine(dir, "bathymetry.dat");
            // An empty file is enough, so the bathymetry path passed below exists.
            File.WriteAllText(dtm, "");
            model.PrepareProjectExecution(sim, dir, dir, dir, 3, dtm, false, false, null);
            // The executable is set after preparation, pointing the engine at the binary in the
            // build folder.
            model.ModelEngine.Executable = Path.Combine(BuildFolder, "MohidEngine.exe");

            model.ModelEngine.ExecuteEngine(dir, 3);

            Assert.Equal(ModelEngineExitStatus.Success, model.ModelEngine.ExitStatus);
            Assert.Contains("Completed : 100", model.ModelEngine.ModelLog);
            // At least one module must have written its final file.
            Assert.Contains(sim, m => File.Exists(m.FinalFileName));
        }

        [Fact]
        public void Engine_ReportsAFailedRunAndAMissingExecutable()
        {
            var model = new MohidWaterModel();
            IList<IModuleInSimulation> sim = Simulation(model, 4);
            model.CreateDefaultSimulation(sim);
            string modelFile = sim.Single(m => m.NumericalModule.Name == "Model").DataFileName;
            // Every START in the model file becomes !START, and the run that follows is expected
            // to end in ModelError.
            File.WriteAllText(modelFile, File.ReadAllText(modelFile).Replace("START", "!START"));
            model.PrepareProjectExecution(sim, dir, dir, dir, 4, "bathymetry.dat", false, false, null);

            var engine = new MohidWaterEngine(Path.Combine(BuildFolder, "MohidEngine.exe"));
            engine.ExecuteEngine(dir, 4);
            Assert.Equal(ModelEngineExitStatus.ModelError, engine.ExitStatus);

            // A path that does not exist must give MissingExecutable.
            var river = new MohidRiverEngine(Path.Combine(dir, "missing.exe"));
            river.ExecuteEngine(dir, 4);
            Assert.Equal(ModelEngineExitStatus.MissingExecutable, river.ExitStatus);
        }

        /// <summary>A model that fills its error output and writes no message file, where an earlier run wrote one.</summary>
        private string FailingModelAfterASuccessfulRun()
        {
            // A stale log that claims success. The test passes only if the engine does not take it
            // as this run's result.
            File.WriteAllText(Path.Combine(dir, "Error_and_Messages_1.log"), "SUCCESSFUL : 1");
            string exe = Path.Combine(dir, "model.sh");
            // The script writes 20000 identical lines to standard error and then exits with status
            // 1.
            File.WriteAllText(exe, "#!/bin/sh\nyes 'Bathymetry not found' | head -n 20000 >&2\nexit 1\n");
            // WriteAllText creates a file without the execute bit, so chmod is needed. This makes
            // the tests depend on a Unix shell.
            Process.Start("chmod", "+x " + exe).WaitForExit();
            return exe;
        }

        [Theory]
        [InlineData(typeof(MohidWaterEngine), ModelEngineExitStatus.ModelError)]
        [InlineData(typeof(MohidRiverEngine), ModelEngineExitStatus.ReturnedErrorsInExit)]
        public void Engine_ReadsTheErrorOutputDuringTheRunAndNoEarlierMessages(Type engineType, ModelEngineExitStatus failed)
        {
            // Activator passes the script path to the engine's constructor that takes a string.
            var engine = (IModelEngine)Activator.CreateInstance(engineType, FailingModelAfterASuccessfulRun());

            // Running on a task with a one-minute wait turns a hung run into a failure rather than
            // a blocked test. Large error output stalls the script once the pipe buffer fills,
            // unless it is read while the script runs.
            Assert.True(Task.Run(() => engine.ExecuteEngine(dir, 5)).Wait(TimeSpan.FromMinutes(1)));
            // The same failing script yields a different status for each engine type, as given by
            // InlineData.
            Assert.Equal(failed, engine.ExitStatus);
            Assert.Contains("Bathymetry not found", engine.ModelLog);
        }
    }
}
