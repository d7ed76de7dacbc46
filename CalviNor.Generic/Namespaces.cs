// Namespace that another project imports although it uses no type of it (DlgTorreniaImportXlsChemestry);
// the marker lets the using directive resolve.
namespace CalviNor.Generic.DAL.Common { internal static class Namespace { } }
