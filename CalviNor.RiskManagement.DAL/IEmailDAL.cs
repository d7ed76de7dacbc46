using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// DAL de email
    /// </summary>
    public interface IEmailDAL : IDALBase<Email>
    {
        /// <summary>
        /// devolve todos os emails que falharam o envio
        /// </summary>
        /// <returns></returns>
        IList<Email> GetEmailNotSend();  
    }
}
