// Namespaces that parts import although the first commit calls no type of theirs (013 DlgRiskOnDemand,
// 055 tool dialogs); each holds a marker so that the using directives resolve.
namespace PT.FrameworkIntegration.UI.Extensions { internal static class Namespace { } }
namespace PT.FrameworkIntegration.UI.Forms.MDI { internal static class Namespace { } }
namespace PT.FrameworkIntegration.UI.Services { internal static class Namespace { } }
