// Namespaces that other projects import although they use no type of theirs (the studio's ExplorerWindow);
// each holds a marker so that the using directives resolve.
namespace CalviNor.Generic.UI.Controls.FileManagement { internal static class Namespace { } }
namespace CalviNor.Generic.UI.Controls.OpenSave { internal static class Namespace { } }
