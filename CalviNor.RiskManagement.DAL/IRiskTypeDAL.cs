/*
 * Defines data access for RiskType on top of IDALBase<RiskType>, adding one lookup keyed by the
 * nested RiskType.RiskTypes value.
 */
using System.Data.SqlClient;
using CalviNor.RiskManagement.Domain;
using PT.FrameworkIntegration.DAL;
using PT.FrameworkIntegration.Domain;
using CalviNor.GeographicFeatures.Domain;

namespace CalviNor.RiskManagement.DAL
{
    public interface IRiskTypeDAL : IDALBase<RiskType>
    {
        RiskType GetByType(RiskType.RiskTypes riskType);
     
    }
}
