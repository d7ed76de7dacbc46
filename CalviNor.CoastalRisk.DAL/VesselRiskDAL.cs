/*
 * Queries VesselRisk records through the shared session by inclusive date range, exact timestamp,
 * vehicle-position id range, or with no filter. Most methods join in VehiclePosition and, through
 * it, Vehicle; GetAllVesselRisks with no arguments does this with an HQL query instead of
 * Criteria. Every method applies the distinct root transformer so each risk is listed once even
 * when a join repeats its row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PT.FrameworkIntegration.DAL;
using CalviNor.CoastalRisk.Domain;
using NHibernate.Criterion;
using NHibernate;

namespace CalviNor.CoastalRisk.DAL
{
    public class VesselRiskDAL : DALBase<VesselRisk>, IVesselRiskDAL
    {
        #region -- Constructors --
        public VesselRiskDAL(ISessionScope sc) : base(sc) { }

        #endregion

        #region IVesselRiskDAL Members


        public System.Collections.Generic.IList<VesselRisk> GetByTimeWindow(DateTime dateTimeBegin, DateTime dateTimeEnd)
        {
            // Fetching VehiclePosition.Vehicle as well as VehiclePosition loads two levels of
            // association in the same query, so the vehicle of each risk arrives with it.
            return this.Scope.Session.CreateCriteria(typeof(VesselRisk))
                .Add(Restrictions.Between("DateTimeOfRisk", dateTimeBegin, dateTimeEnd))
                .SetFetchMode("VehiclePosition", FetchMode.Join)
                .SetFetchMode("VehiclePosition.Vehicle", FetchMode.Join)
                .SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer())
                .List<VesselRisk>();
        }

        public System.Collections.Generic.IList<VesselRisk> GetByDateTime(DateTime dateTime)
        {
            // Uses equality, so only risks whose stored DateTimeOfRisk equals dateTime are
            // returned; GetByTimeWindow is the range form of this lookup.
            return this.Scope.Session.CreateCriteria(typeof(VesselRisk))
                .Add(Restrictions.Eq("DateTimeOfRisk", dateTime))
                .SetFetchMode("VehiclePosition", FetchMode.Join)
                .SetFetchMode("VehiclePosition.Vehicle", FetchMode.Join)
                .SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer())
                .List<VesselRisk>();
        }

        /// <summary>
        /// Get all Vessel Risks
        /// </summary>
        public IList<VesselRisk> GetAllVesselRisks()
        {
            // Left join fetch keeps risks that have no VehiclePosition or no Vehicle in the
            // result, with those associations left null.
            return this.Scope.Session.CreateQuery(
                @" from VesselRisk vr
                                             left join fetch vr.VehiclePosition vp
                                             left join fetch vp.Vehicle ")
                .SetResultTransformer(NHibernate.Transform.Transformers.DistinctRootEntity)
              .List<VesselRisk>();
        }

        /// <summary>
        /// Get all Vessel Risks done between dates.
        /// </summary>
        public System.Collections.Generic.IList<VesselRisk> GetAllVesselRisks(DateTime startDate, DateTime endDate)
        {
            // Unlike GetByTimeWindow, this joins only VehiclePosition and not its Vehicle.
            return this.Scope.Session.CreateCriteria(typeof(VesselRisk))
                .Add(Restrictions.Between("DateTimeOfRisk", startDate, endDate))
                .SetFetchMode("VehiclePosition", FetchMode.Join)
                .SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer())
                .List<VesselRisk>();
        }


        /// <summary>
        /// Returns vesselRisk that match the recived vehiclePositionIds
        /// </summary>
        public IList<VesselRisk> GetVesselRisksByVehiclePosition(long vehiclePositionIdMin, long vehiclePositionIdMax)
        {
            // Matches the VehiclePosition id range inclusively: min 100 and max 105 returns risks
            // whose position id is 100 through 105, and a min above max returns none.
            return this.Scope.Session.CreateCriteria(typeof(VesselRisk))
                  .Add(Restrictions.Between("VehiclePosition.ID", vehiclePositionIdMin, vehiclePositionIdMax))
                  .SetFetchMode("VehiclePosition", FetchMode.Join)
                  .SetFetchMode("VehiclePosition.Vehicle", FetchMode.Join)
                  .SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer())
                  .List<VesselRisk>();
        }

        #endregion

    }
}
