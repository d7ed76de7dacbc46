using System;
using System.Collections.Generic;
using System.Linq;
using CalviNor.VehicleTracking.DAL;
using CalviNor.VehicleTracking.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.Business
{
    /// <summary>
    /// The vehicles seen in the window that ends at an instant: the last position of each one.
    /// </summary>
    public class VehiclesAtInstantView
    {
        public IList<VehiclePosition> VehiclesPositions { get; private set; }

        /// <summary>
        /// Reads the positions stamped from instant - window to instant (both included), with their
        /// vehicles, and keeps the newest of each vehicle.
        /// </summary>
        public VehiclesAtInstantView(DateTime instant, TimeSpan window)
        {
            using (ISessionScope scope = BDManagerBaseClass.Instance.NewISessionScope(false))
            {
                var dal = new VehicleTrackingDAL(scope);
                VehiclesPositions = dal.VehiclePosition.GetByTimeWindow(instant - window, instant)
                    .GroupBy(p => p.Vehicle.ID)
                    .Select(g => g.OrderByDescending(p => p.UpdateDateTime).First())
                    .ToList();
            }
        }
    }
}
