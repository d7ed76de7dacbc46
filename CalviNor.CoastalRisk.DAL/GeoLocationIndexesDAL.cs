/*
 * Reads GeoLocationIndexes records whose linked GeoLocation is active, using the session from the
 * shared ISessionScope.
 */
using System.Collections.Generic;

using PT.FrameworkIntegration.DAL;
using CalviNor.CoastalRisk.Domain;
using NHibernate.Criterion;

namespace CalviNor.CoastalRisk.DAL
{
    public class GeoLocationIndexesDAL : DALBase<GeoLocationIndexes>, IGeoLocationIndexesDAL
    {
        #region -- Constructors --
        public GeoLocationIndexesDAL(ISessionScope sc) : base(sc) { }

        #endregion

        #region IGeoLocationIndexesDAL Members

        public IList<GeoLocationIndexes> GetAllActiveGeoLocation()
        {
            // CreateAlias makes an inner join by default, so index rows with no linked GeoLocation
            // are left out along with those linked to an inactive one.
            return this.Scope.Session.CreateCriteria(typeof(GeoLocationIndexes))
                .CreateAlias("GeoLocation", "g")
                .Add(Restrictions.Eq("g.Active", true))
                .List<GeoLocationIndexes>();
        }

        #endregion
    }
}
