namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using CalviNor.EnvironmentalMonitoring.Domain;

    /// <summary>
    /// Flow converter repository contract; only the base operations.
    /// </summary>
    public interface IFlowConverterDAL : PT.FrameworkIntegration.DAL.IDALBase<FlowConverter>
    {
    }
}
