using System.Collections.Generic;
using CalviNor.RiskManagement.Domain;
using PT.FrameworkIntegration.DAL;
using CalviNor.GeographicFeatures.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Interface de Implementação Person
    /// </summary>
    public interface IPersonDAL : IDALBase<Person>
    {
        /// <summary>
        /// Devolve todos as pessoas existentes por ordem alfabética
        /// </summary>
        IList<Person> GetAllSortByName();
        /// <summary>
        /// Devolve a parte de uma pessoa consoante o seu nome
        /// </summary>
        /// <param name="name">nome da pessoa</param>
        /// <returns></returns>
        IList<Person> GetPersonByName(string name);
        /// <summary>
        /// Devolve a parte de uma pessoa consoante o seu nome
        /// </summary>
        /// <param name="name">nome da pessoa</param>
        /// <returns></returns>
        IList<Person> GetPersonByNameLike(string name);
        /// <summary>
        /// Devolve a parte de uma pessoa consoante o nome do grupo a que esta pertence
        /// </summary>
        /// <param name="name">nome do grupo</param>
        /// <returns></returns>
        IList<Person> GetPersonByGroup(string name);

    }
}
