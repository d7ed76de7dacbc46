// Stand-in: namespaces of GeoAPI / NetTopologySuite 1.x that the code names in using directives but takes
// nothing from. A namespace exists in an assembly only through a type, so each holds an empty internal one.
namespace GeoAPI.CoordinateSystems.Transformations { internal static class Namespace { } }
namespace NetTopologySuite.Features { internal static class Namespace { } }
namespace NetTopologySuite.Utilities { internal static class Namespace { } }
namespace NetTopologySuite.Operation.Buffer { internal static class Namespace { } }
namespace NetTopologySuite.Operation.Polygonize { internal static class Namespace { } }
