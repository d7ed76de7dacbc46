using System.Collections.Generic;
using CalviNor.RiskManagement.Domain;
using PT.FrameworkIntegration.DAL;
using CalviNor.GeographicFeatures.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Implementação do PesronGroup
    /// </summary>
    public interface IPersonGroupDAL : IDALBase<PersonGroup>
    {
        /// <summary>
        /// Pesquisa de todas as entidades existentes por ordem alfabética
        /// </summary>
        IList<PersonGroup> GetAllSortByName();
        /// <summary>
        /// Pesquisa de um grupo a partir do seu nome
        /// </summary>
        /// <param name="name">nome do grupo</param>
        /// <returns></returns>
        IList<PersonGroup> GetGroupByName(string name);
        /// <summary>
        /// Pesquisa dos grupo de uma pessoa consoante o seu nome
        /// </summary>
        /// <param name="name">nome da pessoa</param>
        /// <returns></returns>
        IList<PersonGroup> GetGroupByPerson(string name);
        /// <summary>
        /// Pesquisa dos grupo de uma pessoa consoante o seu nome
        /// </summary>
        /// <param name="name">nome da pessoa</param>
        /// <returns></returns>
        IList<PersonGroup> GetGroupByPersonLike(string name);
    }
}
