/*
 * Extends the generic repository contract with one query that lists every InagParameter, which the
 * implementation orders by InagName.
 */
namespace CalviNor.EnvironmentalMonitoring.DAL
{
    using System.Collections.Generic;

    using CalviNor.EnvironmentalMonitoring.Domain;

    public interface IInagParameterDAL : PT.FrameworkIntegration.DAL.IDALBase<InagParameter>
    {
        #region Interface methods

        IList<InagParameter> GetSortByName();
        #endregion
    }
}
