/*
 * Data access for RasterMap entities; every operation comes from the generic base bound to the
 * session scope.
 */
using CalviNor.GeographicFeatures.Domain;
using NHibernate.Criterion;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.GeographicFeatures.DAL
{
    /// <summary>
    /// IRasterMap Interface
    /// </summary>
    public interface IRasterMapDAL : IDALBase<RasterMap>
    {
    }


    public class RasterMapDAL : DALBase<RasterMap>, IRasterMapDAL
    {
        public RasterMapDAL(ISessionScope sc) : base(sc) { }
    }
}
