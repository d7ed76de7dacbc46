/*
 * Binds WaterStructure to the generic DALBase repository over a session scope, adding no queries
 * of its own.
 */
using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.DAL
{
    public class WaterStructureDAL : DALBase<WaterStructure>, IWaterStructureDAL
    {
        public WaterStructureDAL(PT.FrameworkIntegration.DAL.ISessionScope sc) : base(sc) { }
    }
}
