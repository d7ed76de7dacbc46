using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    ///  Summary description for IRiskInformationRecipientDAL
    ///  Implementação do acesso a informações relacionados com os grupos de pessoas
    /// </summary>
    public interface IRiskInformationRecipientDAL : IDALBase<RiskInformationRecipient>
    {
        /// <summary>
        /// Devolve as informações de risco onde estão grupos de pessoas associados 
        /// </summary>
        IList<RiskInformationRecipient> GetAllGroups();

        /// <summary>
        /// Devolve as informações de risco onde estão pessoas associados 
        /// </summary>
        IList<RiskInformationRecipient> GetAllPerson();
    }
}
