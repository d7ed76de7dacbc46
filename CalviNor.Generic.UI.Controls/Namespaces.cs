// Namespaces that parts import although the first commit calls no type of theirs (055 ExplorerWindow.3,
// DlgProcessFloodRisk); each holds a marker so that the using directives resolve.
namespace CalviNor.Generic.UI.Controls.FileManagement { internal static class Namespace { } }
namespace CalviNor.Generic.UI.Controls.OpenSave { internal static class Namespace { } }
