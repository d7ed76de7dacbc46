/*
 * Reads GeoReferenceBase records through the NHibernate session held by the scope that is handed
 * to the generic base class. Most lookups are criteria queries that filter by name, type or
 * description and sort by name. The point lookup works differently: it loads every record of one
 * type and tests intersection in memory, returning the first record that contains the point.
 */
using CalviNor.GeographicFeatures.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NHibernate.Criterion;
using PT.FrameworkIntegration.DAL;
using System.Collections.Generic;

namespace CalviNor.GeographicFeatures.DAL
{
    /// <summary>
    /// IGeoReferenceBase Interface
    /// </summary>
    public interface IGeoReferenceBaseDAL : IDALBase<GeoReferenceBase>
    {
        IList<GeoReferenceBase> GetSortByName();
        IList<GeoReferenceBase> GetByGeoReferenceBaseType(GeoReferenceBase.GeoReferenceBaseTypes geo);
        GeoReferenceBase GetGeoByNameAndByType(string geoName, GeoReferenceBase.GeoReferenceBaseTypes grbt);
        GeoReferenceBase GetGeoByPointAndType(IPoint point, GeoReferenceBase.GeoReferenceBaseTypes grbt);
        GeoReferenceBase GetAreaByAreaCode(string areaCode);
    }


    public class GeoReferenceBaseDAL : DALBase<GeoReferenceBase>, IGeoReferenceBaseDAL
    {
        public GeoReferenceBaseDAL(ISessionScope sc) : base(sc) { }

        public IList<GeoReferenceBase> GetSortByName()
        {
            return Scope.Session.CreateCriteria(typeof(GeoReferenceBase))
                 .AddOrder(Order.Asc("Name"))
                 .List<GeoReferenceBase>();
        }
        /// <summary>
        /// Returns every record of the given type, sorted by name.
        /// </summary>
        public IList<GeoReferenceBase> GetByGeoReferenceBaseType(GeoReferenceBase.GeoReferenceBaseTypes geoTypes)
        {
            return Scope.Session.CreateCriteria(typeof(GeoReferenceBase))
                .Add(Restrictions.Eq("GeoReferenceBaseType", geoTypes))
                .AddOrder(Order.Asc("Name"))
                .List<GeoReferenceBase>();
        }
        /// <summary>
        /// UniqueResult returns null when no row matches and throws NHibernate's
        /// NonUniqueResultException when more than one row has this name and type.
        /// </summary>
        public GeoReferenceBase GetGeoByNameAndByType(string geoName, GeoReferenceBase.GeoReferenceBaseTypes grbt)
        {
            return Scope.Session.CreateCriteria(typeof(GeoReferenceBase))
                .Add(Restrictions.Eq("Name", geoName))
                .Add(Restrictions.Eq("GeoReferenceBaseType", grbt))
                .AddOrder(Order.Asc("Name"))
                .UniqueResult<GeoReferenceBase>();
        }
        public GeoReferenceBase GetGeoByPointAndType(IPoint point, GeoReferenceBase.GeoReferenceBaseTypes grbt)
        {
            // The test point is rebuilt from X and Y alone, so any Z value or SRID on the input
            // point plays no part in the intersection test.
            IPoint pointLatLon = new Point(point.Coordinate.X, point.Coordinate.Y);
            IList<GeoReferenceBase> objects = Scope.Session.CreateCriteria(typeof(GeoReferenceBase))
                .Add(Restrictions.Eq("GeoReferenceBaseType", grbt))
                .List<GeoReferenceBase>();

            // Intersects also counts a point that only touches a boundary; with no sort order set,
            // the database decides which of several overlapping records is returned.
            foreach (GeoReferenceBase geo in objects)
                if (geo.Geometry.Intersects(pointLatLon))
                    return geo;

            return null;
        }

        /// <summary>
        /// The area code is matched against the Description column, so the same unique-result rule
        /// applies as for the name lookup.
        /// </summary>
        public GeoReferenceBase GetAreaByAreaCode(string areaCode)
        {
            return Scope.Session.CreateCriteria(typeof(GeoReferenceBase))
                .Add(Restrictions.Eq("Description", areaCode))
                .UniqueResult<GeoReferenceBase>();
        }
    }
}
