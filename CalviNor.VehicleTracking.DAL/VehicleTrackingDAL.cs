/*
 * Groups the five table accessors behind one object, so a caller builds them all from a single
 * session scope and reaches every vehicle and vessel query through it.
 */
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.DAL
{
    public interface IVehicleTrackingDAL
    {
        IVehicleDAL Vehicle { get; set; }
        IVehiclePositionDAL VehiclePosition { get; set; }
        IVehicleVoyageDAL VehicleVoyage { get; set; }
        IVesselDAL Vessel { get; set; }
        IVesselTypeGroupDAL VesselTypeGroup { get; set; }
    }

    public class VehicleTrackingDAL : IVehicleTrackingDAL
    {
        public IVehicleDAL Vehicle { get; set; }

        public IVehiclePositionDAL VehiclePosition { get; set; }

        public IVehicleVoyageDAL VehicleVoyage { get; set; }

        public IVesselDAL Vessel { get; set; }

        public IVesselTypeGroupDAL VesselTypeGroup { get; set; }
        
        /// <summary>
        /// Every accessor gets the same scope, so work done through any of them shares one session;
        /// the public setters let a caller replace a single accessor after construction.
        /// </summary>
        public VehicleTrackingDAL(ISessionScope scope)
        {
            Vehicle = new VehicleDAL(scope);
            VehiclePosition = new VehiclePositionDAL(scope);
            VehicleVoyage = new VehicleVoyageDAL(scope);
            Vessel = new VesselDAL(scope);
            VesselTypeGroup = new VesselTypeGroupDAL(scope);
        }
    }
}
