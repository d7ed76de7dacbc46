/*
 * Voyage data access over the shared session scope, adding a lookup of the voyages that belong to
 * one vehicle.
 */
using System.Collections.Generic;

using CalviNor.VehicleTracking.Domain;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.VehicleTracking.DAL
{
    public interface IVehicleVoyageDAL : IDALBase<VehicleVoyage>
    {
        IList<VehicleVoyage> GetByVehicle(Vehicle vehicle);
    }

    public class VehicleVoyageDAL : DALBase<VehicleVoyage>, IVehicleVoyageDAL
    {
        public VehicleVoyageDAL(ISessionScope sc) : base(sc)
        {
        }

        public IList<VehicleVoyage> GetByVehicle(Vehicle vehicle)
        {
            // Returns every voyage linked to the given Vehicle entity, oldest first by
            // UpdateDateTime, which is the reverse of the ordering used for positions.
            return Scope.Session.CreateCriteria(typeof(VehicleVoyage))
                .Add(NHibernate.Criterion.Restrictions.Eq("Vehicle", vehicle))
                .AddOrder(NHibernate.Criterion.Order.Asc("UpdateDateTime"))
                .List<VehicleVoyage>();
        }
    }
}
