/*
 * Type-group data access with only the base operations; the class is internal, so outside code
 * reaches it through the interface.
 */
using CalviNor.VehicleTracking.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.DAL
{
    public interface IVesselTypeGroupDAL : IDALBase<VesselTypeGroup>
    {

    }

    internal class VesselTypeGroupDAL : DALBase<VesselTypeGroup>, IVesselTypeGroupDAL
    {
        public VesselTypeGroupDAL(ISessionScope sc) : base(sc)
        {
        }
    }
}
