// The namespace that the Excel handlers import; it holds no type.
namespace CalviNor.EnvironmentalMonitoring.Facade { }
