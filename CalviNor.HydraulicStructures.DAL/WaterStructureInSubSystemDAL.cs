/*
 * Binds WaterStructureInSubSystem to the generic DALBase repository over a session scope, adding
 * no queries of its own.
 */
using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.DAL
{
    public class WaterStructureInSubSystemDAL : DALBase<WaterStructureInSubSystem>, IWaterStructureInSubSystemDAL
    {
        public WaterStructureInSubSystemDAL(PT.FrameworkIntegration.DAL.ISessionScope sc) : base(sc) { }
    }
}
