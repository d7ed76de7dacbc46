using System;
using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;
using CalviNor.RiskManagement.Domain;
using CalviNor.GeographicFeatures.Domain;


namespace CalviNor.RiskManagement.DAL
{
    /// <summary>
    /// Summary description for IOutdoorDAL
    /// Implementação do DAL das sirenes de um determinado concelho
    /// </summary>
    public interface IOutdoorDAL : IDALBase<Outdoor>
    {
        /// <summary>
        /// Pesquisa de todas as entidades existentes por ordem alfabética
        /// </summary>
        IList<Outdoor> GetAllSortByName();
        /// <summary>
        /// Pesquisa de uma sirene a partir do seu nome
        /// </summary>
        /// <param name="name">nome da sirene</param>
        /// <returns></returns>
        Outdoor GetByName(String name);
        /// <summary>
        /// Pesquisa de uma sirene a partir da sua descrição
        /// </summary>
        /// <param name="description">descrição da sirene</param>
        /// <returns></returns>
        IList<Outdoor> GetByDescription(string description);
        /// <summary>
        /// Pesquisa das sirenes que não estão a operar
        /// </summary>
        /// <returns></returns>
        IList<Outdoor> GetInoperationalOutdoors();
        /// <summary>
        /// Pesquisa de todas as sirenes que estão em operação
        /// </summary>
        IList<Outdoor> GetAllOperationalOutdoors();
        /// <summary>
        /// Pesquisa das sirenes de um concelho
        /// </summary>
        /// <param name="AreaName">concelho onde se tem que pesquisar</param>
        /// <returns></returns>
        IList<Outdoor> GetOutdoorByLocation(GeoReferenceBase AreaName);

    }
}
