/*
 * Reads stored vehicle positions through the shared session scope. It returns either every
 * position of one vehicle or every position inside a time range, and each query runs at once and
 * returns a loaded list.
 */
using System;
using System.Collections.Generic;
using Criterion = NHibernate.Criterion;

using CalviNor.VehicleTracking.Domain;

using PT.FrameworkIntegration.DAL;
using NHibernate;

namespace CalviNor.VehicleTracking.DAL
{
    public interface IVehiclePositionDAL : IDALBase<VehiclePosition>
    {
        IList<VehiclePosition> GetByVehicle(Vehicle vehicle);
        IList<VehiclePosition> GetByTimeWindow(DateTime dateTimeBegin, DateTime dateTimeEnd);
    }

    public class VehiclePositionDAL : DALBase<VehiclePosition>, IVehiclePositionDAL
    {
        public VehiclePositionDAL(ISessionScope sc): base(sc)
        {
        }
        public IList<VehiclePosition> GetByVehicle(Vehicle vehicle)
        {
            // Matches on the Vehicle association, so the argument must be the entity whose
            // positions are wanted; the newest UpdateDateTime comes first.
            return Scope.Session.CreateCriteria(typeof(VehiclePosition))
                .Add(Criterion.Restrictions.Eq("Vehicle", vehicle))
                .AddOrder(Criterion.Order.Desc("UpdateDateTime"))
                .List<VehiclePosition>();
        }

        public IList<VehiclePosition> GetByTimeWindow(DateTime dateTimeBegin, DateTime dateTimeEnd)
        {
            // Between maps to SQL BETWEEN, so positions stamped exactly at either bound are
            // included; the join fetch loads each position's Vehicle in the same query.
            return Scope.Session.CreateCriteria(typeof(VehiclePosition))
                .Add(Criterion.Restrictions.Between("UpdateDateTime", dateTimeBegin, dateTimeEnd))
                .SetFetchMode("Vehicle", FetchMode.Join)
                .List<VehiclePosition>();
        }
    }
}
