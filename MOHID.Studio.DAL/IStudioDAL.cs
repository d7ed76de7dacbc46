/*
 * Groups one data-access object per domain entity so callers reach every query through a single
 * object; each property is settable, so an implementation can swap individual members.
 */
namespace MOHID.Studio.DAL
{
    public interface IStudioDAL
    {
         INumericalModelDAL NumericalModel
        {
            get;set;
        }
         ISolutionDAL Solution
        {
            get;set;
        }
         IProjectDAL Project
        {
            get;set;
        }
         ISimulationDAL Simulation
        {
            get;set;
        }
         IModuleDAL Module
        {
            get;set;
        }
         IModuleInSimulationDAL ModuleInSimulation
        {
            get;set;
        }
         IWorkSpaceDAL WorkSpace
        {
            get;set;
        }
    }
}
