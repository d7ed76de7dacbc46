/*
 * Vehicle data access over the shared session scope, adding one query that picks out the vessels
 * used for risk calculation.
 */
using System.Collections.Generic;
using CalviNor.VehicleTracking.Domain;
using PT.FrameworkIntegration.DAL;
using NHibernate.Criterion;
using NHibernate;

namespace CalviNor.VehicleTracking.DAL
{
    public interface IVehicleDAL : IDALBase<Vehicle>
    {
        IList<Vehicle> GetAllVesselsForRiskCalculation();
    }
    public class VehicleDAL : DALBase<Vehicle>, IVehicleDAL
    {
        public VehicleDAL(ISessionScope sc) : base(sc)
        {
        }

        public IList<Vehicle> GetAllVesselsForRiskCalculation()
        {
            // The criteria target Vessel rather than Vehicle, so only Vessel rows with UseVessel
            // set to true come back, sorted by Name ascending and typed as Vehicle.
            return Scope.Session.CreateCriteria(typeof(Vessel))
                .Add(Restrictions.Eq("UseVessel", true))
                 .AddOrder(Order.Asc("Name")).List<Vehicle>();
        }
    }
}
