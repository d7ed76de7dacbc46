/*
 * Data access for RasterMapCollection entities that adds no queries of its own, so every operation
 * comes from the generic base bound to the session scope.
 */
using CalviNor.GeographicFeatures.Domain;
using NHibernate.Criterion;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.GeographicFeatures.DAL
{
    /// <summary>
    /// IRasterMapCollection Interface
    /// </summary>
    public interface IRasterMapCollectionDAL : IDALBase<RasterMapCollection>
    {
    }


    public class RasterMapCollectionDAL : DALBase<RasterMapCollection>, IRasterMapCollectionDAL
    {
        public RasterMapCollectionDAL(ISessionScope sc) : base(sc) { }
    }
}
