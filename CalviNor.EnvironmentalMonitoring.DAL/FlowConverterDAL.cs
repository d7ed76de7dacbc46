/*
 * Repository for FlowConverter entities that adds no queries and exposes only what the generic
 * base class provides.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using CalviNor.EnvironmentalMonitoring.Domain;
    using PT.FrameworkIntegration.DAL;

    public class FlowConverterDAL : DALBase<FlowConverter>, IFlowConverterDAL
    {
        #region Constructor

        public FlowConverterDAL(ISessionScope sc)
            : base(sc)
        {
        }

        #endregion
    }
}
