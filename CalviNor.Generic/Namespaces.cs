// Namespace that a part imports although the first commit calls no type of it (016
// DlgTorreniaImportXlsChemestry); the marker lets the using directive resolve.
namespace CalviNor.Generic.DAL.Common { internal static class Namespace { } }
