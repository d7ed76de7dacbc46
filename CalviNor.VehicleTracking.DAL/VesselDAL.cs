/*
 * Vessel data access over the shared session scope. It finds one vessel by its identification
 * string, or lists every vessel in one of two forms: as full entities with the most recent
 * position and voyage joined in, or as lightweight objects filled from a fixed set of columns.
 */
using System.Collections.Generic;
using CalviNor.VehicleTracking.Domain;
using Criterion = NHibernate.Criterion;
using NHibernate;
using PT.FrameworkIntegration.DAL;
using NHibernate.Transform;

namespace CalviNor.VehicleTracking.DAL
{
    public class VesselDAL : DALBase<Vessel>, IVesselDAL
    {
        public VesselDAL(ISessionScope sc): base(sc)
        {
        }
        public Vessel GetVesselByMMSI(string mmsi)
        {
            // Compares the argument with UniqueIdentification; UniqueResult yields null when
            // nothing matches and throws when more than one vessel has that value.
            return Scope.Session.CreateCriteria(typeof(Vessel))
                .Add(Criterion.Restrictions.Eq("UniqueIdentification", mmsi))
                .UniqueResult<Vessel>();
        }
       
        /// <summary>
        /// Gets all the vessels, with additional attributes inserted from the last position and voyages
        /// </summary>
        /// <returns></returns>
        public IList<Vessel> GetAllVesselsLastInfoExtended()
        {
            // Join fetches can repeat a vessel row in the result, so the distinct-root transformer
            // reduces the list to one Vessel per entity.
            return Scope.Session.CreateCriteria(typeof(Vessel))
                .SetFetchMode("LastPositionReceived", FetchMode.Join)
                .SetFetchMode("LastVoyageReceived", FetchMode.Join)
                .SetResultTransformer(new DistinctRootEntityResultTransformer())
                .List<Vessel>();
        }
        /// <summary>
        /// Get all Vessels without extra data
        /// </summary>
        /// <returns></returns>
        public IList<Vessel> GetAllVesselsWithoutExtraData()
        {
            // The projection reads only the listed columns, and AliasToBean builds new Vessel
            // objects by setting the property whose name matches each alias. The session does not
            // track these objects, and every property outside the list keeps its default value, so
            // an alias must match a settable property name exactly.
            return Scope.Session.CreateCriteria(typeof(Vessel)).SetProjection(
                    Criterion.Projections.ProjectionList()
                    .Add(Criterion.Projections.Property("ID"), "ID")
                    .Add(Criterion.Projections.Property("Name"), "Name")
                    .Add(Criterion.Projections.Property("UniqueIdentification"), "UniqueIdentification")
                    .Add(Criterion.Projections.Property("DateUpdated"), "DateUpdated")
                    .Add(Criterion.Projections.Property("VesselType"), "VesselType")
                    .Add(Criterion.Projections.Property("Year"), "Year")
                    .Add(Criterion.Projections.Property("Flag"), "Flag")
                    .Add(Criterion.Projections.Property("DeadWeight"), "DeadWeight")
                    .Add(Criterion.Projections.Property("HullType"), "HullType")
                ).SetResultTransformer(Transformers.AliasToBean(typeof(Vessel)))
                 .List<Vessel>();
        }
    }
}
