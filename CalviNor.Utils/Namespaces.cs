// Namespaces that other projects import although they use no type of theirs; each holds a marker so
// that the using directives resolve.
namespace CalviNor.Utils.DAL { internal static class Namespace { } }
namespace CalviNor.Utils.Configurations { internal static class Namespace { } }
namespace CalviNor.Utils.Geometries { internal static class Namespace { } }
namespace CalviNor.Utils.Geometry { internal static class Namespace { } }
namespace CalviNor.Utils.HDF { internal static class Namespace { } }
namespace CalviNor.Utils.HDF.HDF { internal static class Namespace { } }
