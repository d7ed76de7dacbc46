// Namespaces the code names in using directives only; a namespace exists in an assembly only through a type.
namespace Framework.DAL { internal static class Namespace { } }
namespace CalviNor.Models.MohidWater.PostProcess { internal static class Namespace { } }
