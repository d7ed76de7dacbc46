// Namespaces the files import without using a type of theirs (GridDataFactory.cs: App_Code, where the
// interpolation library's source sat; DrainageNetworkHandler.cs: CalviNor.Data.DAL.Automapper).
namespace CalviNor.Shared.Business.App_Code { internal static class Namespace { } }
namespace CalviNor.Data.DAL.Automapper { internal static class Namespace { } }
