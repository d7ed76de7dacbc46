// Namespaces that other projects import although they use no type of theirs (DlgRiskOnDemand, the studio's
// tool dialogs); each holds a marker so that the using directives resolve.
namespace PT.FrameworkIntegration.UI.Extensions { internal static class Namespace { } }
namespace PT.FrameworkIntegration.UI.Forms.MDI { internal static class Namespace { } }
namespace PT.FrameworkIntegration.UI.Services { internal static class Namespace { } }
