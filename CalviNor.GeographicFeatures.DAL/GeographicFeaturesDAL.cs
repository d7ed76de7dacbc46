/*
 * Gives callers one entry point to the three data-access objects. The constructor builds each of
 * them on the same session scope, so all three share that session.
 */
using CalviNor.GeographicFeatures.Domain;
using GeoAPI.Geometries;
using NetTopologySuite.Geometries;
using NHibernate.Criterion;
using PT.FrameworkIntegration.DAL;
namespace CalviNor.GeographicFeatures.DAL
{
    public interface IGeographicFeaturesDAL
    {
        IGeoReferenceBaseDAL GeoReferenceBase { get; set; }
        IRasterMapDAL RasterMap { get; set; }
        IRasterMapCollectionDAL RasterMapCollection { get; set; }
    }


    public class GeographicFeaturesDAL : IGeographicFeaturesDAL
    {
        /// <summary>
        /// The setters are public, so a caller can replace any of these accessors after
        /// construction.
        /// </summary>
        public IGeoReferenceBaseDAL GeoReferenceBase { get; set; }
        public IRasterMapDAL RasterMap { get; set; }
        public IRasterMapCollectionDAL RasterMapCollection { get; set; }

        public GeographicFeaturesDAL(ISessionScope scope)
        {
            GeoReferenceBase = new GeoReferenceBaseDAL(scope);
            RasterMap = new RasterMapDAL(scope);
            RasterMapCollection = new RasterMapCollectionDAL(scope);
        }
    }
}
