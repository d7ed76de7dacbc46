// Stand-in for the GeoAPI 1.x geometry service registry and the NetTopologySuite services put into it.
namespace GeoAPI
{
    public interface IGeometryServices { }

    public static class GeometryServiceProvider
    {
        public static IGeometryServices Instance { get; set; }
    }
}

namespace NetTopologySuite
{
    /// <summary>The NetTopologySuite geometry services, registered as GeoAPI's provider at start-up.</summary>
    public class NtsGeometryServices : GeoAPI.IGeometryServices { }
}
