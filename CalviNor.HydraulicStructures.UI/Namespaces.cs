// Namespaces that files of this project import although they use no type of theirs; each holds a marker so
// that the using directives resolve.
namespace BruTile.Web { internal static class Namespace { } }
namespace CalviNor.Studio.Domain { internal static class Namespace { } }
namespace CalviNor.Studio.UI { internal static class Namespace { } }
namespace CalviNor.Shared.Domain.Spatial { internal static class Namespace { } }
namespace CalviNor.HydraulicStructures.UI.Config { internal static class Namespace { } }
namespace CalviNor.HydraulicStructures.Business.Expressions { internal static class Namespace { } }
