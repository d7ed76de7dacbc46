// The namespace that the DAL files import; it holds no type.
namespace PT.FrameworkIntegration.Domain { }
