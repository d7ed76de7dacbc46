// Namespaces the code names in using directives only; a namespace exists in an assembly only through a type.
namespace CalviNor.VehicleTracking.Domain.Context { internal static class Namespace { } }
namespace PT.FrameworkIntegration.UI.Forms.MDI { internal static class Namespace { } }
