// Namespaces that files of this project import although they use no type of theirs; each holds a marker so
// that the using directives resolve.
namespace CalviNor.HydraulicStructures.Domain.Infrastructure { internal static class Namespace { } }
namespace CalviNor.HydraulicStructures.Domain.Secondary { internal static class Namespace { } }
namespace CalviNor.HydraulicStructures.Exceptions { internal static class Namespace { } }
namespace CalviNor.Studio.Domain.HydroGeologicalModelingAssistant { internal static class Namespace { } }
