/*
 * Reads GeoLocation records through the NHibernate session held by the shared ISessionScope,
 * splitting them by their Active flag with one Criteria query for each state.
 */
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.CoastalRisk.Domain;
using NHibernate.Criterion;

namespace CalviNor.CoastalRisk.DAL
{
    public class GeoLocationDAL : DALBase<GeoLocation>, IGeoLocationDAL
    {
        #region -- Constructors --
        public GeoLocationDAL(ISessionScope sc) : base(sc) { }

        #endregion

        #region IGeoLocationDAL Members

        /// <summary>
        /// Filters with SQL equality, so if Active can be null, such rows are returned by neither
        /// this method nor GetAllInactiveGeoLocation.
        /// </summary>
        public IList<GeoLocation> GetAllActiveGeoLocation() {
            return this.Scope.Session.CreateCriteria(typeof(GeoLocation))
                .Add(Restrictions.Eq("Active", true))                
                .List<GeoLocation>();
        }

        public IList<GeoLocation> GetAllInactiveGeoLocation()
        {
            return this.Scope.Session.CreateCriteria(typeof(GeoLocation))
                .Add(Restrictions.Eq("Active", false))                
                .List<GeoLocation>();
        }

        #endregion
    }
}
