// Namespaces the code names in using directives only; a namespace exists in an assembly only through a type.
namespace PT.FrameworkIntegration.Utils { internal static class Namespace { } }
