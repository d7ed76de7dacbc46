// Namespaces that files of this project import although they use no type of theirs (ModelledHDFFileHandler.cs:
// MOHID.General.Business, PT.FrameworkIntegration.DAL.NHibernateImp.Entities; the data providers:
// CalviNor.Shared.Domain.Exceptions); each holds a marker so that the using directives resolve.
namespace MOHID.General.Business { internal static class Namespace { } }
namespace PT.FrameworkIntegration.DAL.NHibernateImp.Entities { internal static class Namespace { } }
namespace CalviNor.Shared.Domain.Exceptions { internal static class Namespace { } }
