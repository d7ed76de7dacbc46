/*
 * Binds WaterSystem to the generic DALBase repository over a session scope, adding no queries of
 * its own.
 */
using CalviNor.HydraulicStructures.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.HydraulicStructures.DAL
{
    public class WaterSystemDAL : DALBase<WaterSystem>, IWaterSystemDAL
    {
        public WaterSystemDAL(PT.FrameworkIntegration.DAL.ISessionScope sc) : base(sc) { }
    }
}
