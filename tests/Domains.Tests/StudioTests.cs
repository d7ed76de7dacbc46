using System.IO;
using System.Linq;
using MOHID.Studio.DAL;
using MOHID.Studio.Domain;
using PT.FrameworkIntegration.DAL;
using Xunit;

namespace Domains.Tests
{
    [Collection("Database")]
    public class StudioTests
    {
        [Fact]
        public void WorkSpacesAndSolutionsAreFoundByName()
        {
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(new WorkSpace("ws-b"));
                scope.Save(new WorkSpace("ws-a"));
                scope.Save(new Solution("Harbour Study"));
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new StudioDAL(scope);
                Assert.Equal(new[] { "ws-a", "ws-b" }, dal.WorkSpace.GetSortByName().Select(w => w.Name).Where(n => n.StartsWith("ws-")));
                Assert.Equal("ws-b", dal.WorkSpace.GetByName("ws-b").Name);
                Assert.Null(dal.WorkSpace.GetByName("ws-c"));
                Assert.Equal("Harbour Study", dal.Solution.GetByName("harbour study").SolutionName);
                Assert.Null(dal.Solution.GetByName("harbour"));
            }
        }

        [Fact]
        public void ProjectsAndModulesOfASimulationAreFound()
        {
            var model = new NumericalModel(NumericalModel.ModelTypes.MohidWater);
            var hydro = new Module(Module.ModuleTypes.Hydrodynamic, "Hydrodynamic", "IN_HYDRO");
            var root = new Project(model) { Name = "Estuary" };
            var nested = new Project(model) { Name = "Estuary Nested", FatherProject = root };
            root.ChildProjects.Add(nested);
            var simulation = new Simulation(1) { Description = new string('d', 5000) };
            root.AddSimulation(simulation);
#pragma warning disable 618
            simulation.Modules.Add(new ModuleInSimulation { Simulation = simulation, Module = hydro });
#pragma warning restore 618
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                scope.Save(model);
                scope.Save(hydro);
                scope.Save(root);
            }
            using (var scope = BDManagerBaseClass.Instance.NewISessionScope())
            {
                var dal = new StudioDAL(scope);
                Assert.Equal("Estuary", dal.Project.GetByName("Estuary Nested").FatherProject.Name);
                var sim = dal.Simulation.GetByID(simulation.ID);
                Assert.Equal(3999, sim.Description.Length);
                Assert.Equal("Hydrodynamic", dal.ModuleInSimulation.GetBySimulationAndModule(sim, "Hydrodynamic").ModuleName);
                Assert.Null(dal.ModuleInSimulation.GetBySimulationAndModule(sim, "Lagrangian"));
                Assert.Contains(dal.NumericalModel.GetAll(), m => m.ModelName == "Mohid Water");
            }
        }

        [Fact]
        public void SolutionTreeListsParentsBeforeChildrenAndNamesModuleFiles()
        {
            var a = new Project { Name = "A", RootDirectory = Path.Combine("studio", "A") };
            var b = new Project { Name = "B", FatherProject = a };
            var c = new Project { Name = "C", FatherProject = a };
            var d = new Project { Name = "D", FatherProject = b };
            a.ChildProjects.Add(b);
            a.ChildProjects.Add(c);
            b.ChildProjects.Add(d);
            var solution = new Solution("tree");
            solution.Projects.Add(a);

            Assert.Equal("ABDC", string.Concat(solution.ProjectsWithChildren.Select(p => p.Name)));
            Assert.Equal(3, d.NestedLevel);
            var simulation = new Simulation(3);
            a.AddSimulation(simulation);
            Assert.Equal(2, a.NextSimID);
            var module = new ModuleInSimulation { Simulation = simulation, ModuleName = "Hydrodynamic" };
            Assert.Equal(Path.Combine("studio", "A", "data", "Hydrodynamic_3.dat"), module.DataFileName);
        }
    }
}
