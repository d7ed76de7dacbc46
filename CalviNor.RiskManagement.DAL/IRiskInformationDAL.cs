using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Implementação para as informações de risco
    /// </summary>
    public interface IRiskInformationDAL : IDALBase<RiskInformation>
    {
        /// <summary>
        /// Pesquisa das informações de risco pelo nome
        /// </summary>
        /// <param name="name">nome da área</param>
        /// <returns></returns>
        IList<RiskInformation> GetRiskInformationByName(string name);
        /// <summary>
        /// Pesquisa de informações de risco que têm pessoas subscritas
        /// </summary>
        IList<RiskInformation> GetRiskInformationReportToPerson();
        /// <summary>
        /// Pesquisa de informações de risco que têm grupo de pessoas subscritas
        /// </summary>
        IList<RiskInformation> GetRiskInformationReportToPersonGroup();

        /// <summary>
        /// Devolve as Informações de risco apertencentes a área indicada
        /// </summary>
        /// <param name="rt">tipo de risco</param>
        /// <returns></returns>
        IList<RiskInformation> GetByRiskType(RiskType.RiskTypes rt);
    }
}
