/*
 * Bundles the seven entity data-access objects behind IStudioDAL, building them all over one
 * ISessionScope so their queries run through the same Session. The properties are plain
 * field-backed accessors with no checks, so a caller may replace any member after construction,
 * including with null or an object built on a different scope.
 */
using PT.FrameworkIntegration.DAL;

namespace MOHID.Studio.DAL
{
    public class StudioDAL:IStudioDAL
    {
        private INumericalModelDAL numericalModel;
        public INumericalModelDAL NumericalModel
        {
            get { return numericalModel; }
            set { numericalModel = value; }
        }
        private ISolutionDAL solution;
        public ISolutionDAL Solution
        {
            get { return solution; }
            set { solution = value; }
        }
        private IProjectDAL project;
        public IProjectDAL Project
        {
            get { return project; }
            set { project = value; }
        }
        private ISimulationDAL simulation;
        public ISimulationDAL Simulation
        {
            get { return simulation; }
            set { simulation = value; }
        }
        private IModuleDAL module;
        public IModuleDAL Module
        {
            get { return module; }
            set { module = value; }
        }
        private IModuleInSimulationDAL moduleInSimulation;
        public IModuleInSimulationDAL ModuleInSimulation
        {
            get { return moduleInSimulation; }
            set { moduleInSimulation = value; }
        }
        private IWorkSpaceDAL workSpace;
        public IWorkSpaceDAL WorkSpace
        {
            get { return workSpace; }
            set { workSpace = value; }
        }

        /// <summary>
        /// Creates each DAL eagerly with the same scope; the instance is fully populated once the
        /// constructor returns, and no DAL is created lazily later.
        /// </summary>
        public StudioDAL(ISessionScope scope)
        {
            NumericalModel = new NumericalModelDAL(scope);
            Solution = new SolutionDAL(scope);
            Project = new ProjectDAL(scope);
            Simulation = new SimulationDAL(scope);
            Module = new ModuleDAL(scope);
            ModuleInSimulation = new ModuleInSimulationDAL(scope);
            WorkSpace = new WorkSpaceDAL(scope);
        }
    }
}
