// Stand-in: namespaces of SharpMap that the code names in using directives but takes nothing from. A namespace
// exists in an assembly only through a type, so each holds an empty internal one.
namespace SharpMap.Rendering { internal static class Namespace { } }
namespace SharpMap.Utilities.SridParser { internal static class Namespace { } }
namespace SharpMap.Forms.Editor.Tools { internal static class Namespace { } }
