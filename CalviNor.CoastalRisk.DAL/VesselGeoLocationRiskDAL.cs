/*
 * Queries VesselGeoLocationRisk records through the session from the shared ISessionScope. Each
 * method builds one Criteria query, joins in the associations it names so they arrive with each
 * risk, and applies the distinct root transformer so each risk is listed once even when a join
 * repeats its row.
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
    public class VesselGeoLocationRiskDAL : DALBase<VesselGeoLocationRisk>, IVesselGeoLocationRiskDAL
    {
        #region -- Constructors --
        public VesselGeoLocationRiskDAL(ISessionScope sc) : base(sc) { }

        #endregion

        #region IVesselGeoLocationRiskDAL Members

        public System.Collections.Generic.IList<VesselGeoLocationRisk> GetByTimeWindow(DateTime dateTimeBegin, DateTime dateTimeEnd)
        {
            // Filters on DateTimeOfRisk inclusively at both ends and loads VehiclePosition and
            // GeoLocation in the same query.
            return this.Scope.Session.CreateCriteria(typeof(VesselGeoLocationRisk))
                .Add(Restrictions.Between("DateTimeOfRisk", dateTimeBegin, dateTimeEnd))           
                .SetFetchMode("VehiclePosition", FetchMode.Join)
                .SetFetchMode("GeoLocation", FetchMode.Join)
                .SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer())
                .List<VesselGeoLocationRisk>();
        }

        public IList<VesselGeoLocationRisk> GetAllComplete()
        {
            // Has no restriction, so the list holds every row of the table, each with both
            // associations loaded.
            return this.Scope.Session.CreateCriteria(typeof(VesselGeoLocationRisk))
                .SetFetchMode("VehiclePosition", FetchMode.Join)
                .SetFetchMode("GeoLocation", FetchMode.Join)
                .SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer())
                .List<VesselGeoLocationRisk>();
        }

        public System.Collections.Generic.IList<VesselGeoLocationRisk> GetAllVesselRisks(DateTime startDate, DateTime endDate)
        {
            // Uses the same inclusive DateTimeOfRisk range as GetByTimeWindow but joins only the
            // Vessel association, so this query does not load VehiclePosition or GeoLocation.
            return this.Scope.Session.CreateCriteria(typeof(VesselGeoLocationRisk))
                .Add(Restrictions.Between("DateTimeOfRisk", startDate, endDate))
                .SetFetchMode("Vessel", FetchMode.Join)
                .SetResultTransformer(new NHibernate.Transform.DistinctRootEntityResultTransformer())
                .List<VesselGeoLocationRisk>();
        }

        #endregion
    }
}
